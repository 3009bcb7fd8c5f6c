/*
 * Plain field-only records: a car holds its colour and upgrade lists, and player progress lists
 * purchased cars, each linked to a car by CarID and carrying its damage.
 */
using System.Collections.Generic;

namespace GameDataItems
{
    public class CarData
    {
        public int ID;
        public List<CarColorData> CarColors;
        public List<CarUpgradeData> CarUpgrades;
    }

    public class CarColorData
    {
        public int ID;
        public string Color;
        public string ReflectColor;
        public float Shine;
    }

    public class CarUpgradeData
    {
        public int Level;
    }

    public class PlayerProgressData
    {
        public List<PlayerPurchasedCarData> PlayerPurchasedCars;
    }

    public class PlayerPurchasedCarData
    {
        public int CarID;
        public float CarDamage;
    }
}
