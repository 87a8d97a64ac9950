/*
 * Tile that holds the minion now standing on it, or null.
 */
using UnityEngine;

public class FloorSlot : MonoBehaviour {

	[HideInInspector] public GameObject whoIsHere;
}
