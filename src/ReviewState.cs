/*
 * Two-valued on/off switch; Off is the default because it equals zero.
 */
using UnityEngine;

public enum ReviewState { Off, On }
