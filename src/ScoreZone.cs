/*
 * A serializable pair of a spawn point and an integer value, edited in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ScoreZone
{
	public Transform spawnPoint;
	public int value;
	public ScoreZone()
	{
	}
}
