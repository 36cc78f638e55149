// Order of HOME_RUN_STATUSWrap.cs; Lua passes these as ints (HomeEntityManager).
public enum HOME_RUN_STATUS
{
    HRS_NORMAL_RUN, HRS_BUILDING, HRS_LEVEL_UP, HRS_WISHING
}
