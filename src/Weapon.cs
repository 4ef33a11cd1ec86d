/*
 * Declares the two weapon states, unarmed and relax, with fixed integer values.
 */
using UnityEngine;

public enum Weapon{UNARMED = 0, RELAX=8};
