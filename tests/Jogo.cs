using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does: the game's statics back to their first values, a
/// PlayerPrefs file of its own, scene 0 built. A test fails when the game logged an error.
/// </summary>
public abstract class Jogo : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

    // The game's statics as they were before any game code ran, arrays copied.
    static readonly Dictionary<FieldInfo, object> Iniciais = Guardar();

    static Dictionary<FieldInfo, object> Guardar()
    {
        var valores = new Dictionary<FieldInfo, object>();
        foreach (Type t in typeof(BancoDados).Assembly.GetTypes())
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!t.ContainsGenericParameters && !f.IsLiteral && !f.IsInitOnly)
                {
                    object v = f.GetValue(null);
                    valores[f] = v is Array a ? a.Clone() : v;
                }
            }
        }
        return valores;
    }

    protected Jogo()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        foreach (var par in Iniciais)
        {
            par.Key.SetValue(null, par.Value is Array a ? a.Clone() : par.Value);
        }
        Debug.Errors.Clear();
        // The same island and the same chances on every run.
        UnityEngine.Random.InitState(1);
        Programa.Iniciar();
    }

    /// <summary>A new game whose slimes are gone (they would hunt the player through the longer
    /// tests), with the items given as id and amount pairs dropped at the player and picked up.</summary>
    internal static GameObject NovoJogo(params int[] idEQuantidade)
    {
        Executar("tap Novo Jogo");
        Executar("wait 30");
        foreach (Slime s in UnityEngine.Object.FindObjectsOfType<Slime>())
        {
            UnityEngine.Object.Destroy(s.gameObject);
        }
        for (int i = 0; i < idEQuantidade.Length; i += 2)
        {
            DropItem.New(idEQuantidade[i], idEQuantidade[i + 1], BancoDados.PlayerAtual.transform.position, 0, Vector3.zero);
        }
        Executar(idEQuantidade.Length > 0 ? "wait 60" : "wait");
        return BancoDados.PlayerAtual;
    }

    internal static string Executar(string linha)
    {
        return Programa.Executar(linha);
    }

    public void Dispose()
    {
        File.Delete(prefs);
        Assert.True(Debug.Errors.Count == 0, string.Join("\n", Debug.Errors));
    }
}
