/*
 * Builds a car root whose child body carries three materials and fills the game data with one car
 * and one owned copy of it. It then calls each RGKGameUtils method in turn on that root, printing
 * every material's colour, reflection colour, shine and damage after each call. All calls work on
 * the same materials, so a value that one call does not set still shows what an earlier call left.
 */
using System;
using System.Collections.Generic;
using GameDataItems;
using RacingGameKit;
using UnityEngine;

// The host's part: a car model and the game data, then each call of RGKGameUtils once.
GameObject Car = new GameObject("Car");
GameObject Body = new GameObject("Body");
// Parenting makes the body's renderer one of the components that GetComponentsInChildren finds
// from Root.
Body.transform.SetParent(Car.transform);
Material[] Materials = { new Material(Shader.Find("SimBrain/Car Paint/Decal and Damage")), new Material(Shader.Find("SimBrain/Car Paint/Decal")), new Material(Shader.Find("Glass")) };
Body.AddComponent<MeshRenderer>().materials = Materials;
Transform Root = Car.transform;
// ID 1 is the car ID passed to the colour, damage and upgrade calls below, and colours are
// "r,g,b,a" text in 0–255.
RGKGameData.Cars.Add(new CarData
{
    ID = 1,
    CarColors = new List<CarColorData> { new CarColorData { ID = 1, Color = "200,20,20,255", ReflectColor = "90,90,90,255", Shine = 0.4f }, new CarColorData { ID = 2, Color = "20,20,200,255", ReflectColor = "60,60,60,255", Shine = 0.7f } },
    CarUpgrades = new List<CarUpgradeData> { new CarUpgradeData { Level = 1 }, new CarUpgradeData { Level = 2 } }
});
// CarID 1 ties this damage of 0.35 to the car above, and ChangeCarDamageFromID(Root, 1) looks it
// up by that ID.
RGKGameData.PlayerProgress.PlayerPurchasedCars.Add(new PlayerPurchasedCarData { CarID = 1, CarDamage = 0.35f });

// Each channel gets three decimals, e.g. a Color32 of 255,128,0,255 prints as
// 1.000,0.502,0.000,1.000.
string Text(Color C) => $"{C.r:0.000},{C.g:0.000},{C.b:0.000},{C.a:0.000}";

void Show(string Call)
{
    Console.WriteLine(Call);
    foreach (Material Mtl in Materials)
    {
        // A property never set reads as zero in the stub, so Glass and untouched values print 0.
        Console.WriteLine($"  {Mtl.shader.name}: {Text(Mtl.GetColor("_Color"))} / {Text(Mtl.GetColor("_ReflectColor"))}, shine {Mtl.GetFloat("_Shininess")}, damage {Mtl.GetFloat("_DamageValue")}");
    }
}

RGKGameUtils.ChangeCarColor(Root, 1, 2);
Show("ChangeCarColor(Root, 1, 2)");
RGKGameUtils.ChangeCarColor(Root, RGKGameData.Cars[0].CarColors[0]);
Show("ChangeCarColor(Root, CarColors[0])");
RGKGameUtils.ChangeCarColor(Root, "255,128,0,255");
Show("ChangeCarColor(Root, \"255,128,0,255\")");
RGKGameUtils.ChangeCarColor(Root, "0,255,0,255", "255,255,255,255", 0.9f);
Show("ChangeCarColor(Root, \"0,255,0,255\", \"255,255,255,255\", 0.9)");
RGKGameUtils.ChangeCarDamage(Root, 0.8f);
Show("ChangeCarDamage(Root, 0.8)");
// The tests expect this call to set the owned car's 0.35 and report it, replacing the 0.8 set just
// before.
RGKGameUtils.ChangeCarDamageFromID(Root, 1, out float Damage);
Show($"ChangeCarDamageFromID(Root, 1) reported {Damage}");
// The tests expect 74.97 / 255 ≈ 0.294 for each colour part here.
Console.WriteLine($"ConvertColor(\"74.97,74.97,74.97,255\"): {Text(RGKGameUtils.ConvertColor("74.97,74.97,74.97,255"))}");
Console.WriteLine($"ConvertFomHex(\"FF8000\"): {Text(RGKGameUtils.ConvertFomHex("FF8000"))}");
Console.WriteLine($"GetVehicleUpgradeData(1, 2): level {RGKGameUtils.GetVehicleUpgradeData(1, 2).Level}");
