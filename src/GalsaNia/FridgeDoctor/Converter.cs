using GalsaNia.FridgeDoctor.UC;

namespace GalsaNia.FridgeDoctor
{
    /// <summary>
    /// Unit conversions (temperature through °C, pressure through kPa, power through kW) and the
    /// formulas of the calculator, whose result unit picks the formula.
    /// </summary>
    public static class Converter
    {
        const float KiloPascalPerPSI = 6.894757f;
        const float KiloPascalPerBar = 100f;
        const float BTUPerHourPerKiloWatt = 3412.142f;
        const float KiloWattPerTon = 3.516853f;

        public static float Convert(UCUnit from, UCUnit to, float value)
        {
            return FromBase(to, ToBase(from, value));
        }

        /// <summary>
        /// Volt = A × Ω, Ampere = V ÷ Ω, Ohm = V ÷ A, Watt = V × A.
        /// </summary>
        public static float Convert(UCUnit result, UCInputView a, UCInputView b)
        {
            if (result == UCUnit.Ampere || result == UCUnit.Ohm)
                return a.Value / b.Value;

            return a.Value * b.Value;
        }

        /// <summary>
        /// Watt = V × A × power factor.
        /// </summary>
        public static float Convert(UCUnit result, UCInputView a, UCInputView b, UCInputView c)
        {
            return a.Value * b.Value * c.Value;
        }

        /// <summary>
        /// KiloWatt = kg/s × kJ/kg·K × (leaving °C − entering °C).
        /// </summary>
        public static float Convert(UCUnit result, UCInputView a, UCInputView b, UCInputView c, UCInputView d)
        {
            return a.Value * b.Value * (d.Value - c.Value);
        }

        static float ToBase(UCUnit unit, float value)
        {
            switch (unit)
            {
                case UCUnit.Fahrenheit: return (value - 32f) * 5f / 9f;
                case UCUnit.PSI: return value * KiloPascalPerPSI;
                case UCUnit.Bar: return value * KiloPascalPerBar;
                case UCUnit.BTUPerHour: return value / BTUPerHourPerKiloWatt;
                case UCUnit.TonOfRefrigeration: return value * KiloWattPerTon;
                default: return value;
            }
        }

        static float FromBase(UCUnit unit, float value)
        {
            switch (unit)
            {
                case UCUnit.Fahrenheit: return value * 9f / 5f + 32f;
                case UCUnit.PSI: return value / KiloPascalPerPSI;
                case UCUnit.Bar: return value / KiloPascalPerBar;
                case UCUnit.BTUPerHour: return value * BTUPerHourPerKiloWatt;
                case UCUnit.TonOfRefrigeration: return value / KiloWattPerTon;
                default: return value;
            }
        }
    }
}
