/*
 * Declares the game-wide enums for tower kinds, targeting, projectile kinds, damage modes, game
 * state, wave spawning and bonus types. Their values count from 0 in declaration order, so
 * reordering members changes any int they are compared with or stored as.
 */
using UnityEngine;

public enum _TowerType { TurretTower, AOETower, SupportTower, DirectionalSupportTower, Mine}
public enum _TargetMode{Hybrid, Air, Ground}
public enum _TargetingArea{AllAround, DirectionalCone, StraightLine}
public enum _TargetPriority{Nearest, Weakest, Toughest, Random, NoSlowFirst, MagicShield}

public enum _ShootObjectType{Projectile, Missile, Beam, Effect, Lightning, Cannonball, BallistaArrow, Zamedlenie, Rocket, FireBall}

public enum _DamageMode{Magic, Physical}
public enum _GameState{Idle, Started, Ended}

public enum _SpawnMode{Continuous, WaveCleared, RoundBased, SkippableContinuous, SkippableWaveCleared}

public enum _BonusType{Null, Pouch, Feather, Crystal, Gear, Barrel, Spring}
