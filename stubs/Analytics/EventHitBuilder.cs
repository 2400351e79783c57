// Stand-in for the Google Analytics plug-in's event hit.
public class EventHitBuilder
{
    private string _category;
    private string _action;
    private string _label;
    private long _value;

    public EventHitBuilder SetEventCategory(string category) { _category = category; return this; }
    public EventHitBuilder SetEventAction(string action) { _action = action; return this; }
    public EventHitBuilder SetEventLabel(string label) { _label = label; return this; }
    public EventHitBuilder SetEventValue(long value) { _value = value; return this; }

    public string GetEventCategory() { return _category; }
    public string GetEventAction() { return _action; }
    public string GetEventLabel() { return _label; }
    public long GetEventValue() { return _value; }
}
