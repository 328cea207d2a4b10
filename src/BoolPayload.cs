/// <summary>
/// Wraps one mutable bool; the parameterless constructor leaves it false until SetValue is called.
/// </summary>
internal sealed class BoolPayload
{
    // Fields
    private bool value;

    // Methods
    public BoolPayload()
    {
    }

    public BoolPayload(bool value)
    {
        this.value = value;
    }

    public bool GetValue()
    {
        return this.value;
    }

    public void SetValue(bool value)
    {
        this.value = value;
    }
}
