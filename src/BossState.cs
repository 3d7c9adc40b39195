/*
 * Enumerates the six states a boss can be in, ending with dying and dead.
 */
using UnityEngine;

public enum BossState {IDLE, BURST, BEAM, SHOWER, DYING, DEAD};
