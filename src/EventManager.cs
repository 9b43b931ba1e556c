/// <summary>
/// Static publish/subscribe hub linking roulette and popup code: listeners attach handlers to the
/// static events with += and detach them with -=, while senders call the matching Call method,
/// which runs every attached handler synchronously in subscription order. Because the events are
/// static, handlers stay attached until they are removed.
/// </summary>
public static class EventManager
{
    public delegate void NoParametersDelegate();
    
    public delegate void OneIntParamDelegate(int param);
    
    public delegate void TwoIntsParamsDelegate(int paramOne, int paramTwo);
    
    public delegate void TwoStrParamsDelegate(string title, string desc);

    //Roulette events
    public static event NoParametersDelegate OnEnableRoulette;
    public static event NoParametersDelegate OnRouletteStarts;
    public static event NoParametersDelegate OnRouletteEnds;

    public static event OneIntParamDelegate OnRouletteSetPrizes;
    public static event TwoIntsParamsDelegate OnRouletteShowPrize;

    public static event NoParametersDelegate OnRouletteTicketsPurchased;

    // Popup events
    public static event TwoStrParamsDelegate OnShowMessage;
    public static event NoParametersDelegate OnHideMessage;


    //Roulette stuff
    public static void CallEnableRoulette()
    {
        // An event with no handlers is null, so each Call method checks first; invoking it
        // directly would throw NullReferenceException.
        if (EventManager.OnEnableRoulette != null) OnEnableRoulette();
    }

    public static void CallRouletteShowPrize(int tryIndex, int prizeIndex)
    {
        // Arguments are forwarded in order, so handlers get tryIndex first and prizeIndex second.
        if(EventManager.OnRouletteShowPrize != null) OnRouletteShowPrize(tryIndex, prizeIndex);
    }

    public static void CallRouletteSetPrizes(int nextTryIndex)
    {
        if(EventManager.OnRouletteSetPrizes != null) OnRouletteSetPrizes(nextTryIndex);
    }

    public static void CallRouletteStarts()
    {
        if (EventManager.OnRouletteStarts != null) OnRouletteStarts();

    }

    public static void CallRouletteEnds()
    {
        if (EventManager.OnRouletteEnds != null) OnRouletteEnds();
    }

    public static void CallRouletteTicketsPurchased()
    {
        if (EventManager.OnRouletteTicketsPurchased != null) OnRouletteTicketsPurchased();
    }

    //Popup stuff
    public static void CallShowMessage(string title, string desc)
    {
        // Title and description reach handlers unchanged; a handler that throws stops later
        // handlers from running.
        if(EventManager.OnShowMessage != null) OnShowMessage(title, desc);
    }

    public static void CallHideMessage()
    {
        if(EventManager.OnHideMessage != null) OnHideMessage();
    }
}
