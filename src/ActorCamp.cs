// Order of ActorCampWrap.cs; int-based, as LevelBattleWrap unboxes it as int.
public enum ActorCamp
{
    Camp_A, Camp_B, Monster
}
