// The actions PVXActionMrg dispatches. PVXInput sends (int)Move and (int)MoveJoy to Lua.
public enum PVXActionType
{
    Idle, Move, MoveJoy, Attack, Pursuit, Dead, Relive
}
