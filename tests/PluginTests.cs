/*
 * Checks that, after the plug-in's private Awake runs, the three NoSmokeStayLit checks answer for
 * the blue brazier as they do for the standing one, while other names, null and a destroyed
 * plug-in get false. Start builds the plug-in and invokes Awake by reflection, and each test that
 * keeps it running calls OnDestroy in a finally block. The settings are static and shared, so each
 * test sets all three before asking.
 */
using System.Reflection;
using BlueBrazierFix;
using NoSmokeStayLit.Patches;
using Xunit;

namespace BlueBrazierFix.Tests;

// Harmony's patches are process-wide: one class, so these never run in parallel.
public class PluginTests
{
    private const string BlueBrazier = "piece_brazierfloor02(Clone)";

    [Fact]
    public void BlueBrazierFollowsEachStandingBrazierSetting()
    {
        Plugin plugin = Start();
        try
        {
            // Each setting on alone, so an unpatched check or a swapped field shows.
            for (int on = 0; on < 3; on++)
            {
                Set(on == 0, on == 1, on == 2);
                // For on == 1 the expected answer is false, true, false, so only the timer check
                // may report true for the blue brazier.
                Assert.Equal(new[] { on == 0, on == 1, on == 2 }, Ask(BlueBrazier));
            }
        }
        finally
        {
            Call(plugin, "OnDestroy");
        }
    }

    [Fact]
    public void OtherPiecesAndNullKeepTheirOwnAnswer()
    {
        Set(true, true, true);
        Plugin plugin = Start();
        try
        {
            Assert.Equal(new[] { false, false, false }, Ask("piece_groundtorch_wood(Clone)"));
            // With every setting true, false here shows that the patched checks leave other names
            // and null with their own answer.
            Assert.Equal(new[] { false, false, false }, Ask(null));
        }
        finally
        {
            Call(plugin, "OnDestroy");
        }
    }

    [Fact]
    public void OnDestroyRemovesThePatches()
    {
        Set(true, true, true);
        Call(Start(), "OnDestroy");
        Assert.Equal(new[] { false, false, false }, Ask(BlueBrazier));
    }

    private static Plugin Start()
    {
        Plugin plugin = new();
        Call(plugin, "Awake");
        return plugin;
    }

    private static void Call(Plugin plugin, string method) =>
        typeof(Plugin).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);

    private static void Set(bool stayLit, bool timer, bool smoke)
    {
        Configs.fe_piece_brazierfloor01.Value = stayLit;
        Configs.fe_piece_brazierfloor01_timer.Value = timer;
        Configs.fe_piece_brazierfloor01_smoke.Value = smoke;
    }

    private static bool[] Ask(string piece) =>
        [Configs.ConfigCheck(piece), Configs.ConfigCheckTimerOne(piece), Configs.ConfigCheckGiveMeSmoke(piece)];
}
