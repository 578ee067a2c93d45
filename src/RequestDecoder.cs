/// <summary>
/// Declares a generic base whose subclasses must implement Serialize.
/// </summary>
public abstract class RequestDecoder<T>
{
    public abstract string Serialize();
}
