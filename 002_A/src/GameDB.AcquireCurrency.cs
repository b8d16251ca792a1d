public partial class GameDB
{
    /// <summary>
    /// Holds a price type with an amount and a rate, plus a second amount and rate that share the
    /// same price type.
    /// </summary>
    public struct AcquireCurrency
    {
        public int I_PriceType;
        public int I_Price;
        public float Price_RATE;

        public int I_Price2;
        public float Price_RATE2;
        public bool isBonus;

        /// <summary>
        /// isBonus is optional here, so a five-argument call gets false. The shorter constructor
        /// below routes through this one, with 0 and 0f as the second pair.
        /// </summary>
        public AcquireCurrency(int basePriceType, int priceValue, float priceRate, int priceValue2, float priceRate2, bool isBonus = false)
        {
            I_PriceType = basePriceType;
            I_Price = priceValue;
            Price_RATE = priceRate;

            I_Price2 = priceValue2;
            Price_RATE2 = priceRate2;
            this.isBonus = isBonus;
        }

        /// <summary>
        /// A reward with no second amount.
        /// </summary>
        public AcquireCurrency(int basePriceType, int priceValue, float priceRate, bool isBonus)
            : this(basePriceType, priceValue, priceRate, 0, 0f, isBonus)
        {
        }
    }
}
