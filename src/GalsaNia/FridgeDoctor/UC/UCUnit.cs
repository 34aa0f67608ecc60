namespace GalsaNia.FridgeDoctor.UC
{
    /// <summary>
    /// The units of the conversions and formulas; the JSON files use these numbers.
    /// </summary>
    public enum UCUnit
    {
        Celsius = 0,
        Fahrenheit = 1,
        PSI = 2,
        KiloPascal = 3,
        Bar = 4,
        KiloWatt = 5,
        BTUPerHour = 6,
        TonOfRefrigeration = 7,
        Volt = 8,
        Ampere = 9,
        Ohm = 10,
        Watt = 11,
        PowerFactor = 12,
        KilogramPerSecond = 13,
        KilojoulePerKilogramKelvin = 14
    }
}
