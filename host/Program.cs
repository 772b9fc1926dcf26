using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds scene 0, runs a frame, then turns the lines of standard input into input and
/// frames until "quit", the end of input or Application.Quit. After every command it prints the
/// texts and buttons the last frame drew and the clips played since the last command. Positions
/// are GUI pixels, origin top left.
/// </summary>
public static class Programa
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly StringBuilder saida = new StringBuilder();

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Iniciar();
        Console.Write(Resumo() + Sons());
        string linha;
        while (!EngineLoop.Quit && (linha = Console.ReadLine()) != null)
        {
            linha = linha.Trim();
            if (linha == "quit")
            {
                break;
            }
            if (linha.Length == 0 || linha.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + linha);
            Console.Write(Executar(linha) + Sons());
        }
        if (EngineLoop.Quit)
        {
            Console.WriteLine("(Application.Quit)");
        }
    }

    /// <summary>Builds scene 0 and runs its first frame.</summary>
    public static void Iniciar()
    {
        EngineLoop.Quit = false;
        EngineLoop.SceneBuilder = Cena0.Construir;
        EngineLoop.LoadScene(0);
        EngineLoop.Frame();
    }

    /// <summary>Runs one command line and returns what it prints: the summary of the last frame,
    /// or the report of screen/world.</summary>
    public static string Executar(string linha)
    {
        saida.Clear();
        try
        {
            if (Comando(linha.Trim()))
            {
                Resumir();
            }
        }
        catch (FormatException e)
        {
            Escrever("erro: " + e.Message);
        }
        return saida.ToString();
    }

    /// <summary>The clips played since the last call, one line each; the list is cleared.</summary>
    static string Sons()
    {
        StringBuilder sb = new StringBuilder();
        foreach (string som in AudioSource.Played)
        {
            sb.Append("[som] ").Append(som).Append('\n');
        }
        AudioSource.Played.Clear();
        return sb.ToString();
    }

    /// <summary>The buttons and texts of the last frame, as printed after each command.</summary>
    public static string Resumo()
    {
        saida.Clear();
        Resumir();
        return saida.ToString();
    }

    static void Escrever(string linha)
    {
        saida.Append(linha).Append('\n');
    }

    /// <summary>Runs one command; false when it printed its own report instead of the summary.</summary>
    static bool Comando(string linha)
    {
        string[] p = linha.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0)
        {
            return true;
        }
        switch (p[0])
        {
            case "wait":
                Frames(p.Length > 1 ? Int(p[1]) : 1);
                return true;
            case "key":
            {
                KeyCode key = Tecla(p);
                Input.Press(key);
                Frames(p.Length > 2 ? Int(p[2]) : 1);
                Input.Release(key);
                Frames(1);
                return true;
            }
            case "hold":
                Input.Press(Tecla(p));
                Frames(1);
                return true;
            case "release":
                Input.Release(Tecla(p));
                Frames(1);
                return true;
            case "mouse":
                Mouse(Num(p, 1), Num(p, 2));
                Frames(1);
                return true;
            case "click":
                Clique(Num(p, 1), Num(p, 2));
                return true;
            case "tap":
            {
                string texto = linha.Substring(linha.IndexOf(' ') + 1).Trim();
                GUI.Record alvo = Procurar(texto);
                if (alvo == null)
                {
                    Escrever("nada desenhado com o texto \"" + texto + "\"");
                    return true;
                }
                Clique(alvo.Rect.x + alvo.Rect.width / 2f, alvo.Rect.y + alvo.Rect.height / 2f);
                return true;
            }
            case "drag":
            {
                float x1 = Num(p, 1), y1 = Num(p, 2), x2 = Num(p, 3), y2 = Num(p, 4);
                int n = Math.Max(1, p.Length > 5 ? Int(p[5]) : 10);
                Mouse(x1, y1);
                Input.Press(KeyCode.Mouse0);
                Frames(1);
                for (int i = 1; i <= n; i++)
                {
                    Mouse(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n);
                    Frames(1);
                }
                Input.Release(KeyCode.Mouse0);
                Frames(1);
                return true;
            }
            case "screen":
                Tela();
                return false;
            case "world":
                Mundo();
                return false;
        }
        throw new FormatException("comando desconhecido: " + p[0] + " (wait, key, hold, release, mouse, click, tap, drag, screen, world, quit)");
    }

    static KeyCode Tecla(string[] p)
    {
        if (p.Length < 2 || !Enum.TryParse(p[1], true, out KeyCode key))
        {
            throw new FormatException("tecla desconhecida: " + (p.Length > 1 ? p[1] : ""));
        }
        return key;
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !EngineLoop.Quit; i++)
        {
            EngineLoop.Frame();
        }
    }

    static void Mouse(float x, float y)
    {
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
    }

    static void Clique(float x, float y)
    {
        Mouse(x, y);
        Input.Press(KeyCode.Mouse0);
        Frames(1);
        Input.Release(KeyCode.Mouse0);
        Frames(1);
    }

    static int Int(string s)
    {
        return int.Parse(s, Inv);
    }

    static float Num(string[] p, int i)
    {
        if (i >= p.Length)
        {
            throw new FormatException("faltam coordenadas");
        }
        return float.Parse(p[i], Inv);
    }

    /// <summary>The last drawn button, label or box reading the text; else the last containing it
    /// (case-insensitive); else the last texture whose name contains it.</summary>
    static GUI.Record Procurar(string texto)
    {
        List<Item> itens = Itens(GUI.Drawn);
        for (int modo = 0; modo < 3; modo++)
        {
            for (int i = itens.Count - 1; i >= 0; i--)
            {
                Item it = itens[i];
                string t = it.Texto ?? "";
                bool ok = modo == 0 ? it.Registro.Kind != "Texture" && Plano(t) == texto
                    : modo == 1 ? it.Registro.Kind != "Texture" && t.IndexOf(texto, StringComparison.OrdinalIgnoreCase) >= 0
                    : it.Registro.Kind == "Texture" && (it.Registro.TextureName ?? "").IndexOf(texto, StringComparison.OrdinalIgnoreCase) >= 0;
                if (ok)
                {
                    return it.Registro;
                }
            }
        }
        return null;
    }

    /// <summary>A drawn record as printed: a button takes the text of a label drawn on its rect
    /// (the game draws its button texts as outlined labels over blank buttons); the outline copies
    /// of a label are dropped.</summary>
    class Item
    {
        public GUI.Record Registro;
        public string Texto;
        public string Icone;
    }

    static List<Item> Itens(List<GUI.Record> drawn)
    {
        List<GUI.Record> lista = new List<GUI.Record>();
        for (int i = 0; i < drawn.Count; i++)
        {
            GUI.Record r = drawn[i];
            // DrawOutline: a run of labels with the same text; the last is the text itself.
            if (r.Kind == "Label" && i + 1 < drawn.Count && drawn[i + 1].Kind == "Label" && drawn[i + 1].Text == r.Text)
            {
                continue;
            }
            lista.Add(r);
        }
        List<Item> itens = new List<Item>();
        HashSet<GUI.Record> usados = new HashSet<GUI.Record>();
        foreach (GUI.Record r in lista)
        {
            if (usados.Contains(r))
            {
                continue;
            }
            Item it = new Item { Registro = r, Texto = r.Text };
            if (r.Kind == "Button" && string.IsNullOrEmpty(r.Text))
            {
                // A label on the same rect, else one centred inside it (a tab's name beside its icon).
                for (int modo = 0; modo < 2 && string.IsNullOrEmpty(it.Texto); modo++)
                {
                    foreach (GUI.Record o in lista)
                    {
                        if (!usados.Contains(o) && o.Kind == "Label" && !string.IsNullOrEmpty(o.Text)
                            && (modo == 0 ? MesmoRect(o.Rect, r.Rect) : Centro(o.Rect, r.Rect)))
                        {
                            it.Texto = o.Text;
                            usados.Add(o);
                            break;
                        }
                    }
                }
                foreach (GUI.Record o in lista)
                {
                    if (o.Kind == "Texture" && !string.IsNullOrEmpty(o.TextureName) && Dentro(o.Rect, r.Rect))
                    {
                        it.Icone = o.TextureName;
                        break;
                    }
                }
            }
            itens.Add(it);
        }
        return itens;
    }

    static bool MesmoRect(Rect a, Rect b)
    {
        return Math.Abs(a.x - b.x) < 0.5f && Math.Abs(a.y - b.y) < 0.5f && Math.Abs(a.width - b.width) < 0.5f && Math.Abs(a.height - b.height) < 0.5f;
    }

    static bool Centro(Rect a, Rect b)
    {
        float x = a.x + a.width / 2f, y = a.y + a.height / 2f;
        return x >= b.x && x <= b.x + b.width && y >= b.y && y <= b.y + b.height;
    }

    static bool Dentro(Rect a, Rect b)
    {
        return a.x >= b.x - 0.5f && a.y >= b.y - 0.5f && a.x + a.width <= b.x + b.width + 0.5f && a.y + a.height <= b.y + b.height + 0.5f;
    }

    static string Plano(string s)
    {
        return (s ?? "").Replace("\n", " | ").Trim();
    }

    static string R(Rect r)
    {
        return "(" + F(r.x) + "," + F(r.y) + "," + F(r.width) + "," + F(r.height) + ")";
    }

    static string F(float v)
    {
        return Math.Round(v).ToString(Inv);
    }

    static string F1(float v)
    {
        return v.ToString("0.0", Inv);
    }

    static string Cor(Color c)
    {
        return "#" + B(c.r) + B(c.g) + B(c.b) + B(c.a);
    }

    static string B(float v)
    {
        return ((int)Math.Round(Mathf.Clamp01(v) * 255)).ToString("X2");
    }

    /// <summary>After every command: the buttons and the texts of the last frame. A run of
    /// equal texts (a grid of "?") prints once with its count and the first rect.</summary>
    static void Resumir()
    {
        string anterior = null, rect = null;
        int vezes = 0;
        foreach (Item it in Itens(GUI.Drawn))
        {
            GUI.Record r = it.Registro;
            string linha = null;
            if (r.Kind == "Button")
            {
                linha = ("[botao] " + Plano(it.Texto) + (it.Icone != null ? " {" + it.Icone + "}" : "")).Replace("  ", " ");
            }
            else if ((r.Kind == "Label" || r.Kind == "Box") && !string.IsNullOrEmpty(Plano(it.Texto)))
            {
                linha = (r.Kind == "Label" ? "[texto] " : "[caixa] ") + Plano(it.Texto);
            }
            if (linha == null)
            {
                continue;
            }
            if (linha == anterior && r.Kind != "Button")
            {
                vezes++;
                continue;
            }
            Linha(anterior, vezes, rect);
            anterior = linha;
            vezes = 1;
            rect = R(r.Rect);
        }
        Linha(anterior, vezes, rect);
    }

    static void Linha(string linha, int vezes, string rect)
    {
        if (linha != null)
        {
            Escrever(linha.TrimEnd() + (vezes > 1 ? " x" + vezes : "") + " @ " + rect);
        }
    }

    /// <summary>Everything the last frame drew, in drawing order, the touch controls shown and the mixer's volumes.</summary>
    static void Tela()
    {
        foreach (Item it in Itens(GUI.Drawn))
        {
            GUI.Record r = it.Registro;
            string s;
            switch (r.Kind)
            {
                case "Texture":
                    s = "textura " + (r.TextureName == null ? "(nula)" : r.TextureName == "" ? "(sem nome)" : r.TextureName);
                    break;
                case "Box":
                    s = "caixa " + Plano(it.Texto);
                    break;
                case "Button":
                    s = "botao " + Plano(it.Texto) + (it.Icone != null ? " {" + it.Icone + "}" : "");
                    break;
                default:
                    s = "texto " + Plano(it.Texto);
                    break;
            }
            Escrever(s.Replace("  ", " ").TrimEnd() + " @ " + R(r.Rect) + " " + Cor(r.Color));
        }
        if (BancoDados.thisPrefab)
        {
            GameObject[] controle = BancoDados.thisPrefab.GetComponent<BancoDados>().Controle;
            bool canvas = controle.Length > 7 && controle[7] && controle[7].GetComponent<Canvas>().enabled;
            for (int i = 0; canvas && i < controle.Length - 1; i++)
            {
                GameObject c = controle[i];
                if (c && c.activeInHierarchy && c.GetComponent<Image>().enabled)
                {
                    RectTransform rt = c.GetComponent<RectTransform>();
                    Rect rect = new Rect(rt.position.x - rt.sizeDelta.x / 2f, Screen.height - rt.position.y - rt.sizeDelta.y / 2f, rt.sizeDelta.x, rt.sizeDelta.y);
                    Escrever("controle " + i + " " + c.name + " @ " + R(rect));
                }
            }
        }
        // The mixer's exposed volumes (dB), as the sound options set them.
        foreach (string nome in new[] { "game", "music" })
        {
            if (Sounds.masterMixer != null && Sounds.masterMixer.GetFloat(nome, out float db))
            {
                Escrever("mixer " + nome + " " + F(db) + " dB");
            }
        }
    }

    static readonly Regex LadrilhoNome = new Regex(@"^([A-Za-z]+)_\d+x\d+$");

    /// <summary>The active objects that show a sprite or a text. Tiles (named Solo_AxB,
    /// Montanha_AxB...) are counted per chunk instead of listed.</summary>
    static void Mundo()
    {
        Camera cam = Camera.main;
        Dictionary<string, Dictionary<string, int>> grupos = new Dictionary<string, Dictionary<string, int>>();
        List<string> ordem = new List<string>();
        HashSet<GameObject> vistos = new HashSet<GameObject>();
        List<GameObject> objetos = new List<GameObject>();
        foreach (SpriteRenderer sr in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
        {
            if (sr.sprite != null && vistos.Add(sr.gameObject))
            {
                objetos.Add(sr.gameObject);
            }
        }
        foreach (TextMesh tm in UnityEngine.Object.FindObjectsOfType<TextMesh>())
        {
            if (vistos.Add(tm.gameObject))
            {
                objetos.Add(tm.gameObject);
            }
        }
        foreach (GameObject obj in objetos)
        {
            string grupo = Ladrilho(obj.transform, out string chunk);
            if (grupo != null)
            {
                if (!grupos.ContainsKey(chunk))
                {
                    grupos[chunk] = new Dictionary<string, int>();
                    ordem.Add(chunk);
                }
                Dictionary<string, int> g = grupos[chunk];
                g.TryGetValue(grupo, out int n);
                g[grupo] = n + 1;
                continue;
            }
            Vector3 p = obj.transform.position;
            StringBuilder sb = new StringBuilder();
            sb.Append(Nome(obj.transform)).Append(" @ (").Append(F1(p.x)).Append(',').Append(F1(p.y)).Append(',').Append(F1(p.z)).Append(')');
            if (cam != null)
            {
                Vector3 s = cam.WorldToScreenPoint(p);
                sb.Append(" tela (").Append(F(s.x)).Append(',').Append(F(Screen.height - s.y)).Append(')');
            }
            SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
            if (sr != null && sr.sprite != null)
            {
                sb.Append(" sprite ").Append(sr.sprite.name).Append(' ').Append(Cor(sr.color));
            }
            TextMesh tm = obj.GetComponent<TextMesh>();
            if (tm != null)
            {
                sb.Append(" texto \"").Append(Plano(tm.text)).Append('"');
            }
            Escrever(sb.ToString());
        }
        foreach (string chunk in ordem)
        {
            StringBuilder sb = new StringBuilder(chunk + ":");
            foreach (KeyValuePair<string, int> par in grupos[chunk])
            {
                sb.Append(' ').Append(par.Key).Append(" x").Append(par.Value);
            }
            Escrever(sb.ToString());
        }
    }

    /// <summary>A part shows as "root/part", e.g. "Player/Sprite".</summary>
    static string Nome(Transform t)
    {
        Transform raiz = t;
        while (raiz.parent != null)
        {
            raiz = raiz.parent;
        }
        return raiz == t ? t.name : raiz.name + "/" + t.name;
    }

    /// <summary>For a map tile (named Solo_AxB, Montanha_AxB..., or a part of one) its group name
    /// ("Solo", "Montanha/Agua") and its chunk (the ancestor with GeradorSolo); else null.</summary>
    static string Ladrilho(Transform t, out string chunk)
    {
        chunk = null;
        string grupo = null;
        for (Transform a = t; a != null; a = a.parent)
        {
            // The chunk's own name (Chunk_AxB) is not a tile's: its price and selection parts list.
            if (a.GetComponent<GeradorSolo>() != null)
            {
                Vector3 p = a.position;
                chunk = a.name + " (" + F1(p.x) + "," + F1(p.z) + ")";
                return grupo;
            }
            Match m = LadrilhoNome.Match(a.name);
            if (grupo == null && m.Success)
            {
                grupo = a == t ? m.Groups[1].Value : m.Groups[1].Value + "/" + t.name;
            }
        }
        return null;
    }
}
