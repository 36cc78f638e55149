// The actions ActionMrg dispatches. Nothing relies on the numbers; PVXActionType shares the order of its members.
public enum ActionType
{
    Idle, Move, MoveJoy, Attack, Pursuit, Dead, Relive, Enter, Out, Idle2, Perform
}
