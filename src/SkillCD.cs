// Skill commands that the input sends as skill ids (UISimpleJoystick.OnJump uses Jump as the skill id to cast).
public class SkillCD
{
    // Jump's id is not known from src; 1030 is the player skill that PVXInput casts in place without telling Lua.
    public enum CommandType
    {
        Jump = 1030
    }
}
