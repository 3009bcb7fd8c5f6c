/*
 * Paints and damages car models by setting shader properties on the car-paint materials found
 * under a root transform. Colors come either from car and color IDs looked up in RGKGameData, from
 * a CarColorData record, or from comma-separated RGB strings. ConvertColor turns those strings
 * into Unity colors. Damage comes from the player's purchased-car record or from a direct value.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Globalization;
using GameDataItems;

namespace RacingGameKit
{
    public static class RGKGameUtils
    {
        /// <summary>
        /// Both lookups use First, so a car ID or color ID with no match throws
        /// InvalidOperationException instead of leaving the paint unchanged.
        /// </summary>
        public static void ChangeCarColor(Transform Root, int CarID, int CarColorID)
        {
            var FCar = RGKGameData.Cars.Where((Car) => Car.ID == CarID);
            CarData SelectedCar = FCar.First();
            var FCarColor = SelectedCar.CarColors.Where((CarColor) => CarColor.ID == CarColorID);
            ChangeCarColor(Root, FCarColor.First());
        }

        public static void ChangeCarColor(Transform Root, CarColorData CarColor)
        {
            changeCarColor(Root, CarColor);
        }

        private static void changeCarColor(Transform Root, CarColorData CarColor)
        {
            // GetComponentsInChildren searches Root itself and its active descendants, so paint on
            // inactive children is not changed.
            MeshRenderer[] MeshRenderers = Root.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer MeshRendererComp in MeshRenderers)
            {
                if (MeshRendererComp != null)
                {
                    Material[] AllMaterials = MeshRendererComp.materials;
                    foreach (Material mtl in AllMaterials)
                    {
                        // Any shader whose name contains the decal paint path matches, the damage
                        // variant included, and each matching material gets color, reflect color
                        // and shininess.
                        if (mtl.shader.name.Contains("SimBrain/Car Paint/Decal and Damage") || mtl.shader.name.Contains("SimBrain/Car Paint/Decal"))
                        {
                            mtl.SetColor("_Color", ConvertColor(CarColor.Color));
                            mtl.SetColor("_ReflectColor", ConvertColor(CarColor.ReflectColor));
                            mtl.SetFloat("_Shininess", CarColor.Shine);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Supplies a fixed default reflect color and a shininess of 0.31 when only the body color
        /// is given.
        /// </summary>
        public static void ChangeCarColor(Transform Root, string CarColor)
        {
            changeCarColor(Root, CarColor, "74.97,74.97,74.97,255", 0.31f);
        }

        public static void ChangeCarColor(Transform Root, string CarColor, string ReflectColor, float Shine)
        {
            changeCarColor(Root, CarColor, ReflectColor, Shine);
        }

        /// <summary>
        /// Both strings go through ConvertColor, so each needs at least three comma-separated
        /// invariant-culture numbers on a 0 to 255 scale.
        /// </summary>
        private static void changeCarColor(Transform Root, string CarColor, string ReflectColor, float Shine)
        {
            MeshRenderer[] MeshRenderers = Root.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer MeshRendererComp in MeshRenderers)
            {
                if (MeshRendererComp != null)
                {
                    Material[] AllMaterials = MeshRendererComp.materials;
                    foreach (Material mtl in AllMaterials)
                    {
                        if (mtl.shader.name.Contains("SimBrain/Car Paint/Decal and Damage") || mtl.shader.name.Contains("SimBrain/Car Paint/Decal"))
                        {
                            mtl.SetColor("_Color", ConvertColor(CarColor));
                            mtl.SetColor("_ReflectColor", ConvertColor(ReflectColor));
                            mtl.SetFloat("_Shininess", Shine);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Reads damage from the player's purchased cars, not from the car catalogue. An unowned
        /// car ID makes First throw before any material is touched or Damage is set.
        /// </summary>
        public static void ChangeCarDamageFromID(Transform root, int CarID, out float Damage)
        {
            var FCar = RGKGameData.PlayerProgress.PlayerPurchasedCars.Where((PurchasedCar) => PurchasedCar.CarID == CarID);
            var SelectedCar = FCar.First();
            ChangeCarDamage(root, SelectedCar.CarDamage);
            Damage = SelectedCar.CarDamage;
        }

        public static void ChangeCarDamage(Transform Root, float DamageValue)
        {
            MeshRenderer[] MeshRenderers = Root.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer MeshRendererComp in MeshRenderers)
            {
                if (MeshRendererComp != null)
                {
                    Material[] AllMaterials = MeshRendererComp.materials;
                    foreach (Material mtl in AllMaterials)
                    {
                        // Only the damage-capable paint shader is changed here; materials using
                        // the plain decal shader keep their look.
                        if (mtl.shader.name.Contains("SimBrain/Car Paint/Decal and Damage"))
                        {
                            mtl.SetFloat("_DamageValue", DamageValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each part is divided by 255, and anything after the third part is ignored, so alpha is
        /// always 1. For example, "255,128,0,255" gives (1, 0.502, 0, 1).
        /// </summary>
        public static Color ConvertColor(string ColorData)
        {
            string[] ColorParts = ColorData.Split(',');
            return new Color(float.Parse(ColorParts[0], CultureInfo.InvariantCulture) / 255, float.Parse(ColorParts[1], CultureInfo.InvariantCulture) / 255, float.Parse(ColorParts[2], CultureInfo.InvariantCulture) / 255);
        }

        /// <summary>
        /// Reads the first six characters as two-digit hex pairs and gives full opacity. For
        /// example, "FF8000" gives Color32(255,128,0,255). A leading '#' or a shorter string
        /// throws.
        /// </summary>
        public static Color ConvertFomHex(string HexValue)
        {
            var R = byte.Parse(HexValue.Substring(0, 2), NumberStyles.HexNumber);
            var G = byte.Parse(HexValue.Substring(2, 2), NumberStyles.HexNumber);
            var B = byte.Parse(HexValue.Substring(4, 2), NumberStyles.HexNumber);
            return new Color32(R, G, B, 0xff);
        }

        public static CarUpgradeData GetVehicleUpgradeData(int CarID, int CarLevel)
        {
            // Any failure in the lookup returns null, whether the car is missing, the level is
            // missing or the data is null, so callers must check for null.
            try
            {
                var FCar = RGKGameData.Cars.Where((Car) => Car.ID == CarID);
                CarData SelectedCar = FCar.First();
                var FCarUpgrade = SelectedCar.CarUpgrades.Where((CarUpgrade) => CarUpgrade.Level == CarLevel);
                return FCarUpgrade.First();
            }
            catch
            {
                return null;
            }
        }
    }
}
