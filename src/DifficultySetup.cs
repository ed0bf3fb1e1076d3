/*
 * A plain data holder that pairs an ID with an array of Setup entries for enemies.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DifficultySetup {
    public int ID;
    public Setup[] Enemies;
}
