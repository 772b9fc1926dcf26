/*
 * Works out which terrain cells can be built on, in land or water mode. The answer goes into
 * ConstruirPod and into a point-filtered sprite, where blocked cells are half-transparent red and
 * open cells are clear. Each call frees the previous sprite and builds a new one. The sprite
 * appears on pivo only when both the caller and Configuration.ShowGridDeBug allow it.
 */
using UnityEngine;

public class ConstructionGrid : MonoBehaviour
{
    public Sprite resultado;
    public GameObject pivo, GridShow;
    public int[,] matris = new int[GeradorMapa.UVScale, GeradorMapa.UVScale], matrisTerreno = new int[GeradorMapa.UVScale, GeradorMapa.UVScale];
    public bool[,] ConstruirPod = new bool[GeradorMapa.UVScale, GeradorMapa.UVScale];

    public void construction(bool agua, bool showSprit)
    {
        GridShow.SetActive(showSprit);
        // The sprite and texture of the last call are released before new ones are made.
        if (resultado)
        {
            Destroy(resultado.texture);
            Destroy(resultado);
        }
        // The texture is two pixels wider and taller than the grid, leaving a one-pixel clear
        // border; the fill below writes each cell at 1 + j, 1 + i.
        Texture2D skin = new Texture2D(GeradorMapa.UVScale + 2, GeradorMapa.UVScale + 2);
        for (int i = 0; i < skin.height; i++)
        {
            for (int j = 0; j < skin.width; j++)
            {
                Color temp = Color.clear;
                skin.SetPixel(j, i, temp);
            }
        }

        for (int i = 0; i < skin.height - 2; i++)
        {
            for (int j = 0; j < skin.width - 2; j++)
            {
                Color temp = new Color(1, 0, 0, 0.5f);
                // Texture rows run bottom-up, so row i reads terrain row UVScale - 1 - i. In water
                // mode, cells valued 0 or 2 are open. On land only value 1 is open, because both
                // comparisons then test 1.
                bool trueOrFalse = matrisTerreno[GeradorMapa.UVScale - 1 - i, j] == (agua ? 0 : 1) || matrisTerreno[GeradorMapa.UVScale - 1 - i, j] == (agua ? 2 : 1);
                temp = trueOrFalse ? Color.clear : temp;
                // ConstruirPod is indexed [column, texture row], not in matrisTerreno's [row,
                // column] order.
                ConstruirPod[j, i] = trueOrFalse;
                skin.SetPixel(1 + j, 1 + i, temp);
            }
        }

        skin.Apply();
        resultado = Sprite.Create(skin, new Rect(0, 0, GeradorMapa.UVScale + 2, GeradorMapa.UVScale + 2), new Vector2(0.5f, 0.5f), 1);
        resultado.name = "Impossivel Construir";
        resultado.texture.filterMode = FilterMode.Point;
        if (!Configuration.ShowGridDeBug)
        {
            showSprit = false;
        }
        pivo.GetComponent<SpriteRenderer>().sprite = !showSprit ? null : resultado;


    }


}
