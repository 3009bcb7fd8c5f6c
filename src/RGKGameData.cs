using System.Collections.Generic;
using GameDataItems;

namespace RacingGameKit
{
    // The game's data, filled by the game; empty until then, so a look-up finds no match.
    public static class RGKGameData
    {
        public static List<CarData> Cars = new List<CarData>();
        public static PlayerProgressData PlayerProgress = new PlayerProgressData { PlayerPurchasedCars = new List<PlayerPurchasedCarData>() };
    }
}
