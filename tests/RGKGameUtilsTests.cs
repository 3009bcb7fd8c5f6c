/*
 * Tests RGKGameUtils against a small car built fresh for each test. xunit runs the constructor
 * again for each test. Each run replaces the static lists of RGKGameData with one car, ID 7, which
 * has two colours and two upgrades, and one owned copy with damage 0.4. Each run also builds a
 * root whose child body holds a damage paint, a plain paint and a glass material. Each test calls
 * RGKGameUtils on Root and reads the results back from those three materials, so no test sees what
 * another left behind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GameDataItems;
using UnityEngine;
using Xunit;

namespace RacingGameKit.Tests
{
    // One class: RGKGameData is static, and xunit runs the tests of one class one at a time.
    public class RGKGameUtilsTests
    {
        private Transform Root;
        private Material DamagePaint, Paint, Glass;

        public RGKGameUtilsTests()
        {
            RGKGameData.Cars = new List<CarData>
            {
                new CarData
                {
                    ID = 7,
                    CarColors = new List<CarColorData> { new CarColorData { ID = 1, Color = "0,255,0,255", ReflectColor = "0,0,0,255" }, new CarColorData { ID = 2, Color = "255,0,0,255", ReflectColor = "0,0,255,255", Shine = 0.5f } },
                    CarUpgrades = new List<CarUpgradeData> { new CarUpgradeData { Level = 1 }, new CarUpgradeData { Level = 2 } }
                }
            };
            // Only the list is replaced, and the PlayerProgress object itself is kept.
            RGKGameData.PlayerProgress.PlayerPurchasedCars = new List<PlayerPurchasedCarData> { new PlayerPurchasedCarData { CarID = 7, CarDamage = 0.4f } };
            GameObject Car = new GameObject("Car");
            GameObject Body = new GameObject("Body");
            Body.transform.SetParent(Car.transform);
            DamagePaint = new Material(Shader.Find("SimBrain/Car Paint/Decal and Damage"));
            Paint = new Material(Shader.Find("SimBrain/Car Paint/Decal"));
            Glass = new Material(Shader.Find("Glass"));
            Body.AddComponent<MeshRenderer>().materials = new[] { DamagePaint, Paint, Glass };
            Root = Car.transform;
        }

        [Fact]
        public void PaintByCarAndColourIDSetsThatColourOnPaintOnly()
        {
            RGKGameUtils.ChangeCarColor(Root, 7, 2);
            foreach (Material Mtl in new[] { DamagePaint, Paint })
            {
                // "255,0,0,255" is expected as 1,0,0 and the alpha 255 as 1, which equals the
                // alpha the three-argument constructor sets.
                Assert.Equal(new Color(1, 0, 0), Mtl.GetColor("_Color"));
                Assert.Equal(new Color(0, 0, 1), Mtl.GetColor("_ReflectColor"));
                Assert.Equal(0.5f, Mtl.GetFloat("_Shininess"));
            }
            // Glass keeps the default colour, which shows that only the two paint shaders are
            // painted.
            Assert.Equal(default, Glass.GetColor("_Color"));
            // Colour ID 9 and car ID 8 do not exist in the data, and both calls are expected to
            // throw.
            Assert.Throws<InvalidOperationException>(() => RGKGameUtils.ChangeCarColor(Root, 7, 9));
            Assert.Throws<InvalidOperationException>(() => RGKGameUtils.ChangeCarColor(Root, 8, 1));
        }

        [Fact]
        public void PaintFromTextUsesDefaultsOrWhatItIsGiven()
        {
            RGKGameUtils.ChangeCarColor(Root, "0,255,0,255");
            Assert.Equal(new Color(0, 1, 0), Paint.GetColor("_Color"));
            // Without a reflection colour or shine, the call is expected to use a grey of 74.97 /
            // 255 ≈ 0.294 (compared to five decimals) and a shine of 0.31.
            Assert.Equal(74.97f / 255, Paint.GetColor("_ReflectColor").g, 5);
            Assert.Equal(0.31f, Paint.GetFloat("_Shininess"));
            RGKGameUtils.ChangeCarColor(Root, "0,0,255,255", "255,0,0,255", 0.8f);
            Assert.Equal(new Color(0, 0, 1), DamagePaint.GetColor("_Color"));
            Assert.Equal(new Color(1, 0, 0), DamagePaint.GetColor("_ReflectColor"));
            Assert.Equal(0.8f, DamagePaint.GetFloat("_Shininess"));
        }

        [Fact]
        public void DamageByValueSetsOnlyTheDamageShader()
        {
            RGKGameUtils.ChangeCarDamage(Root, 0.6f);
            Assert.Equal(0.6f, DamagePaint.GetFloat("_DamageValue"));
            // The plain paint reads 0 only because the stub gives the default for a property never
            // set.
            Assert.Equal(0f, Paint.GetFloat("_DamageValue"));
        }

        [Fact]
        public void DamageFromOwnedCarSetsAndReportsIt()
        {
            RGKGameUtils.ChangeCarDamageFromID(Root, 7, out float Damage);
            Assert.Equal(0.4f, Damage);
            Assert.Equal(0.4f, DamagePaint.GetFloat("_DamageValue"));
            // Car 8 has no owned entry, so the look-up is expected to throw.
            Assert.Throws<InvalidOperationException>(() => RGKGameUtils.ChangeCarDamageFromID(Root, 8, out Damage));
        }

        [Fact]
        public void ConvertColorScalesThreePartsInAnyCulture()
        {
            CultureInfo Before = CultureInfo.CurrentCulture;
            // German culture uses a comma as the decimal mark, so the result must not depend on
            // the current culture to read "74.97".
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Color Grey = RGKGameUtils.ConvertColor("74.97,74.97,74.97,255");
            // The culture is put back before the asserts, so a failing assert cannot leave de-DE
            // set for later tests.
            CultureInfo.CurrentCulture = Before;
            // 74.97 / 255 = 0.294, and the alpha 255 gives 1.
            Assert.Equal(0.294f, Grey.r, 3);
            Assert.Equal(0.294f, Grey.b, 3);
            Assert.Equal(1f, Grey.a);
            // With only two parts, the test expects reading the third part to fail.
            Assert.Throws<IndexOutOfRangeException>(() => RGKGameUtils.ConvertColor("10,20"));
        }

        [Fact]
        public void ConvertFomHexReadsSixDigits()
        {
            // FF is 255, so the first part is 1. 80 is 128, so the second is 128 / 255. 00 gives
            // 0, and the alpha is 1 from the constructor.
            Assert.Equal(new Color(1, 128 / 255f, 0), RGKGameUtils.ConvertFomHex("FF8000"));
        }

        [Fact]
        public void UpgradeLookUpFindsTheLevelOrNull()
        {
            // Assert.Same requires the stored upgrade object itself, not an equal copy. A level
            // that is missing, like 5, gives null.
            Assert.Same(RGKGameData.Cars[0].CarUpgrades[1], RGKGameUtils.GetVehicleUpgradeData(7, 2));
            Assert.Null(RGKGameUtils.GetVehicleUpgradeData(7, 5));
        }
    }
}
