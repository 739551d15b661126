/*
 * Looks up the target mod's config type by name at load and attaches one shared Harmony postfix to
 * each string-taking check method named in SettingFields. When a patched check returns false for
 * the blue brazier instance, the postfix uses the original method's name to pick a
 * standing-brazier field. It then reads that static ConfigEntry<bool> by reflection and returns
 * its value instead.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;

namespace BlueBrazierFix;

/// <summary>
/// NoSmokeStayLit does not map the blue standing brazier, so these postfixes apply
/// NSSL's standing-brazier settings to it while NSSL evaluates an instance.
/// </summary>
[BepInPlugin(PluginGuid, PluginName, PluginVersion)]
[BepInDependency(OriginalModGuid, BepInDependency.DependencyFlags.HardDependency)]
public sealed class Plugin : BaseUnityPlugin
{
    public const string PluginGuid = "fenvero.valheim.bluebrazier.nsslf";
    public const string PluginName = "BlueBrazierFix";
    public const string PluginVersion = "1.0.0";

    /// <summary>
    /// GUID of the original mod this fix targets.
    /// </summary>
    public const string OriginalModGuid = "SampleModder.NoSmokeStayLit";
    private const string ConfigsTypeName = "NoSmokeStayLit.Patches.Configs";
    /// <summary>
    /// Compared ordinally, so only this exact clone name, suffix included, is remapped.
    /// </summary>
    private const string BlueBrazierInstance = "piece_brazierfloor02(Clone)";

    /// <summary>
    /// Maps each patched method to the standing-brazier config field it should read.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> SettingFields =
        new Dictionary<string, string>(StringComparer.Ordinal)
        {
            ["ConfigCheck"] = "fe_piece_brazierfloor01",
            ["ConfigCheckTimerOne"] = "fe_piece_brazierfloor01_timer",
            ["ConfigCheckGiveMeSmoke"] = "fe_piece_brazierfloor01_smoke",
        };

    /// <summary>
    /// Static so the static postfix can log; it is assigned in Awake.
    /// </summary>
    private static ManualLogSource _log;

    private Harmony _harmony;

    private void Awake()
    {
        _log = Logger;
        Type configsType = AccessTools.TypeByName(ConfigsTypeName);
        // Returning here leaves _harmony null, which OnDestroy's null-conditional call tolerates.
        if (configsType == null)
        {
            Logger.LogError($"Could not find {ConfigsTypeName}. Is NoSmokeStayLit installed and enabled?");
            return;
        }

        _harmony = new Harmony(PluginGuid);
        HarmonyMethod postfix = new(AccessTools.Method(typeof(Plugin), nameof(ApplyStandingBrazierSetting)));
        int patched = 0;
        foreach (string methodName in SettingFields.Keys)
        {
            // Only the overload taking a single string matches; a missing method is skipped and
            // left out of the count.
            MethodInfo method = AccessTools.Method(configsType, methodName, new[] { typeof(string) });
            if (method == null)
            {
                Logger.LogWarning($"Could not find {ConfigsTypeName}.{methodName}; that behavior will not be mapped.");
                continue;
            }

            _harmony.Patch(method, postfix: postfix);
            patched++;
        }

        // For example, finding two of three methods logs "Applied 2 of 3".
        Logger.LogInfo(patched == SettingFields.Count
            ? "Blue standing braziers now follow NoSmokeStayLit's standing-brazier settings."
            : $"Applied {patched} of {SettingFields.Count} blue-brazier compatibility mappings.");
    }

    private void OnDestroy() => _harmony?.UnpatchSelf();

    /// <summary>
    /// Harmony binds instanceName by matching the patched method's parameter name and injects
    /// __originalMethod and __result by their special names.
    /// </summary>
    private static void ApplyStandingBrazierSetting(
        string instanceName,
        MethodBase __originalMethod,
        ref bool __result)
    {
        if (!string.Equals(instanceName, BlueBrazierInstance, StringComparison.Ordinal))
        {
            return;
        }

        // Never turn an already-enabled result back off.
        if (__result)
        {
            return;
        }

        // One postfix serves every patched method, so the method name chooses the field.
        if (!SettingFields.TryGetValue(__originalMethod.Name, out string fieldName))
        {
            return;
        }

        try
        {
            // A missing field or a non-bool entry leaves the result false.
            object value = AccessTools.Field(__originalMethod.DeclaringType, fieldName)?.GetValue(null);
            if (value is ConfigEntry<bool> entry)
            {
                __result = entry.Value;
            }
        }
        catch (Exception ex)
        {
            // The error is logged and swallowed, so the original call still returns its own
            // result.
            _log?.LogError($"Could not apply the blue-brazier mapping for {__originalMethod.Name}: {ex}");
        }
    }
}
