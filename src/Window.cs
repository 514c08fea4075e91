/*
 * A popup window component that records which kind of window it is.
 */
using UnityEngine;

public class Window : MonoBehaviour
{
	public enum WindowType
	{
		kVideoAd
	}
	
	public WindowType type;
	
	public void Init(WindowType type)
	{
		this.type = type;
	}
}
