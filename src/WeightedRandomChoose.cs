using System.Collections.Generic;

public static class WeightedRandomChoose
{
    public static ProportionValue<T> Create<T>(double probability, T value)
    {
        return new ProportionValue<T> { Proportion = probability, Value = value };
    }

    /// <summary>
    /// Picks a value with a chance of its weight over the sum of the weights, so the weights need
    /// not add up to 1. Weights at or below zero are never picked.
    /// </summary>
    public static T ChooseByRandom<T>(List<ProportionValue<T>> l)
    {
        double f_sum = 0.0;
        foreach (ProportionValue<T> pv in l)
        {
            if (pv.Proportion > 0.0)
                f_sum += pv.Proportion;
        }
        if (f_sum <= 0.0)
            return default(T);

        double f_pick = UnityEngine.Random.value * f_sum;
        T last = default(T);
        foreach (ProportionValue<T> pv in l)
        {
            if (pv.Proportion <= 0.0)
                continue;
            last = pv.Value;
            if (f_pick < pv.Proportion)
                return pv.Value;
            f_pick -= pv.Proportion;
        }
        // Random.value can be exactly 1.
        return last;
    }
}
