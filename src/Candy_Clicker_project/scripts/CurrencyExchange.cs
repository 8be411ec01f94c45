using System;
using System.Globalization;

namespace LormeDor.UI
{
    /// <summary>
    /// Turns an amount into the short text the screens show
    /// </summary>
    public class CurrencyExchange
    {
        public static readonly CurrencyExchange Instance = new CurrencyExchange();

        //Thousands, millions, billions and on up
        private static readonly string[] suffixes = { "", "K", "M", "B", "T", "Qa", "Qi", "Sx", "Sp", "Oc", "No", "Dc" };

        //type 1 - candies, 2 - candies per second, 3 - candies per click, 4 - money, 5 - candy juice (the callers add " CJ")
        public string GetCurrencyIntoString(double value, int type)
        {
            int i = 0;
            while (Math.Abs(Math.Round(value, 2)) >= 1000 && i < suffixes.Length - 1)
            {
                value /= 1000;
                ++i;
            }
            string amount = value.ToString("0.##", CultureInfo.InvariantCulture) + suffixes[i];

            switch (type)
            {
                case 1:
                    return amount + " candies";
                case 2:
                    return amount + " candies/s";
                case 3:
                    return amount + " candies/click";
                case 4:
                    return "$" + amount;
                default:
                    return amount;
            }
        }
    }
}
