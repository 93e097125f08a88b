/// <summary>
/// Button action that sends the configured eventName to the FSM on SubGameControl.Instance.
/// </summary>
public class ButtonToSubEvent : DCButtonToAction {

    public string eventName;
    
    public override void ButtonAct()
    {
        SubGameControl.Instance.fsm.SendEvent(eventName);

    }
}
