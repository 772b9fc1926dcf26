using UnityEngine;

/// <summary>
/// The Languagem tables of scene 0: Portuguese first, English second. Menu holds indices 0 to 34
/// (35 on are the build categories, which Dados appends); Interface 0 to 17. Itens, Estrutura and
/// skill start empty and are filled by Dados.
/// </summary>
public static class Textos
{
    static readonly string[] MenuPt =
    {
        "Habilidades",          // 0  equipment header: skills tab
        "Conquistas",           // 1  equipment header: achievements tab
        "Equipamento",          // 2  menu 0 tab, upgrades panel
        "Coleção",              // 3  4-column panel
        "Inventário",           // 4  menu 1 tab
        "Construir",            // 5  menu 2 tab
        "Ilhas",                // 6  menu 3 tab
        "Opções",               // 7  menu 4 tab
        "Controles",            // 8  options tab 0
        "Gráficos",             // 9  options tab 1
        "Som",                  // 10 options tab 2
        "Sair",                 // 11 options tab 3 in game, quit button, restart after death
        "Salvar",               // 12
        "Carregar",             // 13
        "Ligado",               // 14
        "Desligado",            // 15
        "Idioma",               // 16
        "Salvar e Sair",        // 17 leave: save, back to the start screen
        "Cancelar",             // 18
        "Voltar",               // 19 options tab 3 on the start screen
        "Aplicar",              // 20 reloads the start screen
        "Apagar",               // 21 clears a slot
        "Nível",                // 22 XP bar
        "Acessórios",           // 23 3-column panel
        "Item",                 // 24 item types
        "Ferramenta",           // 25
        "Arma",                 // 26
        "Comida",               // 27
        "Equipamento",          // 28
        "Valor",                // 29
        "de dano",              // 30
        "de reparo",            // 31
        "de energia",           // 32
        "de vida",              // 33
        "Construir",            // 34 build button
    };

    static readonly string[] MenuEn =
    {
        "Skills", "Achievements", "Equipment", "Collection", "Inventory", "Build", "Islands", "Options",
        "Controls", "Graphics", "Sound", "Quit", "Save", "Load", "On", "Off", "Language",
        "Save and Leave", "Cancel", "Back", "Apply", "Delete", "Level", "Accessories",
        "Item", "Tool", "Weapon", "Food", "Equipment", "Value", "damage", "repair", "energy", "life",
        "Build",
    };

    static readonly string[] InterfacePt =
    {
        "Modo de controle",     // 0
        "Toque",                // 1  control mode 0
        "Teclado",              // 2  control mode 1
        "Mouse",                // 3  control mode 2
        "Animar plantas",       // 4
        "Animar água",          // 5
        "Juntar drops",         // 6
        "Só no menu inicial",   // 7  greyed apply button in game
        "Volume dos efeitos",   // 8
        "Volume da música",     // 9
        "Carregando",           // 10
        "Novo Jogo",            // 11 empty slot
        "Nível",                // 12 used slot
        "Pontos de habilidade", // 13
        "Não implementado",     // 14
        "Ilha à venda",         // 15 island price
        "Preço",                // 16
        "Você morreu",          // 17
    };

    static readonly string[] InterfaceEn =
    {
        "Control mode", "Touch", "Keyboard", "Mouse", "Animate plants", "Animate water", "Merge drops",
        "Start screen only", "Effects volume", "Music volume", "Loading", "New Game", "Level",
        "Skill points", "Not implemented", "Island for sale", "Price", "You died",
    };

    public static void Preencher(Languagem languagem)
    {
        languagem.Idioma = new Languagem.idioma[]
        {
            Idioma("Português", "Bandeira Brasil", MenuPt, InterfacePt),
            Idioma("English", "Bandeira Inglaterra", MenuEn, InterfaceEn),
        };
    }

    static Languagem.idioma Idioma(string nome, string bandeira, string[] menu, string[] texto)
    {
        Languagem.idioma idioma = new Languagem.idioma();
        idioma.nome = nome;
        idioma.bandeira = Arte.Textura(bandeira);
        idioma.Menu = (string[])menu.Clone();
        idioma.Interface = (string[])texto.Clone();
        idioma.Itens = new string[0];
        idioma.Estrutura = new string[0];
        idioma.skill = new Languagem.idioma.Skill[0];
        return idioma;
    }
}
