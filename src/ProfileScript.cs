/*
 * A profile screen component that writes the player's three world ranks, held by the shared
 * KTGameCenter, into its labels when UpdateRanks is called.
 */
using UnityEngine;

public class ProfileScript : MonoBehaviour
{
	public TextMesh highScoreRankText;
	public TextMesh totalScoreRankText;
	public TextMesh killingsRankText;
	
	public void UpdateRanks()
	{
		highScoreRankText.text = KTGameCenter.SharedCenter().highScoreRank.ToString();
		totalScoreRankText.text = KTGameCenter.SharedCenter().totalScoreRank.ToString();
		killingsRankText.text = KTGameCenter.SharedCenter().killingsRank.ToString();
	}
}
