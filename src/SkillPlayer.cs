/*
 * Computes which cells of the 8×8 skill grid the HUD shows: the central 2×2 block always, plus any
 * cell orthogonally next to an acquired skill. Awake refreshes it, and UpdateShow is static so it
 * can be run again after SkillsAdquiridas changes; for example, acquiring [4,4] reveals [5,4] and
 * [4,5].
 */
using UnityEngine;

public class SkillPlayer : MonoBehaviour
{
    [System.Serializable]
    public class Skills
    {
        public string Nome;
        [TextArea]
        public string Descricao;
        public Texture Icon;
        public bool NotImprementation=true;
    }
    public Skills[] skills;

    public static bool[,] SkillsAdquiridas = new bool[8,8];
    public static bool[,] SkillsShowHud = new bool[8, 8];

    public void Awake()
    {
        UpdateShow();
    }

    public static void UpdateShow()
    {
        Vector2 sizeMatriz = new Vector2(8, 8);

        for (int i = 0; i < sizeMatriz.x; i++)
        {
            for (int j = 0; j < sizeMatriz.y; j++)
            {
                bool TemGanho = false;

                // Indices 3 and 4 on both axes form the always-visible centre.
                if (i == sizeMatriz.x / 2 || i == sizeMatriz.x / 2 - 1)
                {
                    if (j == sizeMatriz.y / 2 || j == sizeMatriz.x / 2 - 1)
                    {
                        TemGanho = true;
                    }
                }

                // Edge cells check only the neighbours that lie inside the grid.
                if (!TemGanho && i+1 < sizeMatriz.x)
                {
                    TemGanho = SkillsAdquiridas[i + 1, j];
                }

                if (!TemGanho && i - 1 >= 0)
                {
                    TemGanho = SkillsAdquiridas[i - 1, j];
                }

                if (!TemGanho && j + 1 < sizeMatriz.y)
                {
                    TemGanho = SkillsAdquiridas[i , j+1];
                }

                if (!TemGanho && j - 1 >= 0)
                {
                    TemGanho = SkillsAdquiridas[i , j - 1];
                }

                SkillsShowHud[i, j] = TemGanho;
            }
        }

    }

}
