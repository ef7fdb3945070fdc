/*
 * Names four power-up kinds; the component has no other members.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {
    public enum PowerUpType {
        WineBooster,
        GoldenStaff,
        WormHole,
        TigerClaw
    }
}
