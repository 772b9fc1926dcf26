// Stand-in for the Unity engine: PlayerPrefs, kept as JSON in the file that the environment
// variable PLAYERPREFS_FILE names (PlayerPrefs.json in the working folder when it is unset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Dados
        {
            public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
        }

        static Dados dados;
        static string arquivo;
        static bool mudou;

        static Dados Atual
        {
            get
            {
                // Unlike Unity, whose prefs live in one platform store, this stub reloads whenever
                // PLAYERPREFS_FILE names a different file. Changes not yet saved are dropped at
                // that point.
                string caminho = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json";
                if (dados == null || caminho != arquivo)
                {
                    arquivo = caminho;
                    dados = File.Exists(caminho) ? JsonSerializer.Deserialize<Dados>(File.ReadAllText(caminho)) : new Dados();
                    mudou = false;
                }
                return dados;
            }
        }

        static void Apagar(string key)
        {
            Atual.Int.Remove(key);
            Atual.Float.Remove(key);
            Atual.String.Remove(key);
            mudou = true;
        }

        public static void SetInt(string key, int value)
        {
            Apagar(key);
            Atual.Int[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Apagar(key);
            Atual.Float[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Apagar(key);
            Atual.String[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Atual.Int.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Atual.Float.TryGetValue(key, out float v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Atual.String.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void DeleteAll()
        {
            dados = new Dados();
            mudou = true;
        }

        /// Writes the file when something changed; the loop calls it at the end of every frame.
        public static void Save()
        {
            if (mudou && dados != null)
            {
                File.WriteAllText(arquivo, JsonSerializer.Serialize(dados));
                mudou = false;
            }
        }
    }
}
