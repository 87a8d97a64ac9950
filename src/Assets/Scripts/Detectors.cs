/*
 * Shared record of the pawn's current tile and its four neighbours, filled in by that pawn's
 * Detector triggers.
 */
using UnityEngine;
 
public class Detectors : MonoBehaviour {

	[HideInInspector] public string currentSlot;
	[HideInInspector] public bool canWalkUp, canWalkRight, canWalkDown, canWalkLeft;
	[HideInInspector] public GameObject currentSlotObject, slotObjectUp, slotObjectRight, slotObjectLeft, slotObjectDown;
}
