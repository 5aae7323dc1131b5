/*
 * Declares four serializable enums naming car positions, car directions, game states and
 * selectable player cars, so Unity can serialize fields of these types.
 */
using System;

[Serializable]
public enum CarPosition
{
    Right,
    Left,
    Center,
    CenterLeft,
    Normal
}

[Serializable]
public enum CarDirection
{
    Right,
    Left,
    Center,
    Normal,
    Static
}

[Serializable]
public enum GameStates
{
    RUNNING,
    PAUSED,
    OVER,
    LOADING
}

[Serializable]
public enum PlayerCars {
	FERRARIENZO,
	MURCILAGO,
	ROADSTREAM
}
