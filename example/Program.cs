// Does the host's part: as BepInEx would, NoSmokeStayLit is loaded and set first; as the engine
// would, the plug-in is woken and destroyed; as the game would, the three checks are asked.
using System;
using System.Reflection;
using BlueBrazierFix;
using NoSmokeStayLit.Patches;

Configs.fe_piece_brazierfloor01.Value = true;
Configs.fe_piece_brazierfloor01_timer.Value = false;
Configs.fe_piece_brazierfloor01_smoke.Value = true;

Plugin plugin = new();
Call(plugin, "Awake");
Ask("piece_brazierfloor01(Clone)");
Ask("piece_brazierfloor02(Clone)");
Ask("piece_groundtorch_wood(Clone)");
Call(plugin, "OnDestroy");
Console.WriteLine("After OnDestroy:");
Ask("piece_brazierfloor02(Clone)");

static void Call(Plugin plugin, string method) =>
    typeof(Plugin).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);

static void Ask(string piece) => Console.WriteLine(
    $"{piece}: stay lit {Configs.ConfigCheck(piece)}, timer {Configs.ConfigCheckTimerOne(piece)}, " +
    $"smoke {Configs.ConfigCheckGiveMeSmoke(piece)}");
