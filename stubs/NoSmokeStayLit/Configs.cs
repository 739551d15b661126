// Stand-in for NoSmokeStayLit, the plug-in that BlueBrazierFix fixes, which can't be had here:
// its standing-brazier settings and the three checks that answer from them. Like the original,
// it maps the standing brazier and not the blue one.
using BepInEx.Configuration;

namespace NoSmokeStayLit.Patches;

public static class Configs
{
    private const string StandingBrazier = "piece_brazierfloor01(Clone)";

    public static ConfigEntry<bool> fe_piece_brazierfloor01 = new();
    public static ConfigEntry<bool> fe_piece_brazierfloor01_timer = new();
    public static ConfigEntry<bool> fe_piece_brazierfloor01_smoke = new();

    public static bool ConfigCheck(string instanceName) =>
        instanceName == StandingBrazier && fe_piece_brazierfloor01.Value;

    public static bool ConfigCheckTimerOne(string instanceName) =>
        instanceName == StandingBrazier && fe_piece_brazierfloor01_timer.Value;

    public static bool ConfigCheckGiveMeSmoke(string instanceName) =>
        instanceName == StandingBrazier && fe_piece_brazierfloor01_smoke.Value;
}
