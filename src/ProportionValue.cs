/// <summary>
/// Pairs a value of any type with a double proportion.
/// </summary>
public class ProportionValue<T>
{
    public double Proportion;
    public T Value;
}
