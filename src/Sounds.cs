/*
 * Names eight sound effects, numbered zero to seven in declaration order.
 */
using UnityEngine;
using UnityEngine.Audio;

public enum Sounds
{
    attack,
    lizard,
    death,
    bonk,
    oof,
    jump,
    knifeHit,
    powerUp
}
