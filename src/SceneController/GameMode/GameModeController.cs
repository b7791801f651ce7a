/*
 * MonoBehaviour that only holds a serialized array of GameMode entries, with no logic.
 */
using System;
using UnityEngine;

[Serializable]
public class GameModeController : MonoBehaviour
{
	public GameMode[] gameModes;
}
