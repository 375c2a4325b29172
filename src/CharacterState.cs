/*
 * Lists the movement and action states a character can be in.
 */
using UnityEngine;

public enum CharacterState { Idle, Walking, Trotting, Running, Jumping };
