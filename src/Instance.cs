// Singleton base of SkillSystem; nothing reaches it through this type.
public class Instance<T>
{
}
