namespace BRABEDEX
{
    // Callback of a TimerManager timer; it gets the arguments given when the timer was added.
    public delegate void TIMER_ANY_PARAM(params object[] args);
}
