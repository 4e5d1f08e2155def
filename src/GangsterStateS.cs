// The gunman's states and the animations of each state; GangsterS rolls their numbers.
public enum GangsterStateS { Idle, ReadyFight, Hide, Fighting, Reload, FindingPlayer, Die }

/// <summary>
/// The tests rely on this order. Every value up to Walk_Free2, None included, counts as walking,
/// and a top gunman must roll Idle_Stand1 or later.
/// </summary>
public enum IDLE { None, Walk_Free1, Walk_Free2, Idle_Stand1, Idle_Stand2 }

public enum READYFIGHT { None, Idle_Crouch, Idle_Stand }

public enum HIDE { None, run_free }

public enum FINDINGPLAYER { None, run_free }

public enum DIE { None, die_crouch, die_FrontDown, die_BackDown, die_LeftDown, die_RightDown }

public enum RELOAD { None, run_reload, stand_reload, crouch_reload }

public enum FIGHTING { None, walk_ShootFront, run_ShootFront, run_free1, stand_ShootFront, crouch_ShootFront, run_free2,
	walk_ShootUp, run_ShootUp, run_free3, stand_ShootUp, crouch_ShootUp, run_free }

/// <summary>
/// Kept for all gunmen in GangsterS.crossFireState; GangsterManagerS.Start sets it back to None
/// each round.
/// </summary>
public enum CrossFireState { None, CrossFire }

public enum GunType { AK47, M4 }
