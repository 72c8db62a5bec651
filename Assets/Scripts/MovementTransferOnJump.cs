/*
 * Enumerates four jump movement-transfer modes with explicit values zero to three.
 */
using UnityEngine;

public enum MovementTransferOnJump  {
	None = 0,
	InitTransfer = 1,
	PermaTransfer = 2,
	PermaLocked = 3,
}
