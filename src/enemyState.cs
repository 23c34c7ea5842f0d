/*
 * Seven named values, start to gameOver, numbered from 0 in order.
 */
using System;

[Serializable]
public enum enemyState
{
	start,
	run,
	sawPlayer,
	idle,
	attack,
	jump,
	gameOver
}
