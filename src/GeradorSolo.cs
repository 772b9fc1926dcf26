/*
 * Builds one square chunk of the map by reading a UVScale×UVScale pixel block of the Gerar
 * texture. Each cell is classed as floor, cliff under floor or empty, then turned into a flat
 * sprite tile whose sprite and rotation come from its 3×3 neighbourhood. StartSolo must run first,
 * since it allocates the grid and tile parent and converts PositionBase into pixel coordinates.
 * MapaGeneration then builds the tiles, spawns or loads resources and saves the chunk. Buy and
 * BuyIcon select and pay for chunks, sharing the current selection through GeradorMapa.AtualBuy,
 * while Update shakes the price after a failed purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class GeradorSolo : MonoBehaviour {

    /// ##################################################################################################
    GameObject[] ReservPrefab = new GameObject[GeradorMapa.UVScale * (GeradorMapa.UVScale + 1)];
    /// <summary>
    /// Text form of BinaryLeitura written by MapaGeneration, with cells joined by commas and rows
    /// by newlines; it is appended to, not cleared, on each generation.
    /// </summary>
    [TextArea]
    public string BinarioCode;
    [HideInInspector]
    public Texture2D Gerar;
    /// <summary>
    /// Holds the chunk's grid position until StartSolo rewrites it in place as a pixel origin in
    /// Gerar, so a second StartSolo call would scale it again.
    /// </summary>
    public Vector2 PositionBase;
    GameObject[] PrefabGeneration;
    /// <summary>
    /// Chunk key used for the price, the ilhasCompradas flags and the PlayerPrefs save keys.
    /// </summary>
    public Vector2 positionPaiMatrix;
    /// <summary>
    /// Cell codes indexed [row, column]: 1 is floor, 2 is a dark cell directly under a floor cell,
    /// 0 is anything else.
    /// </summary>
    public int[,] BinaryLeitura;
    [HideInInspector]
    public bool AreaSpawn;

    /// Info

    GameObject SoloGrup;

    public GameObject Preco;
    public GameObject FundoColor;
    /// <summary>
    /// True while this chunk is the selected purchase candidate; BuyIcon stores the inverse of its
    /// argument here.
    /// </summary>
    [HideInInspector]
    public bool Active;
    /// <summary>
    /// Index into GeradorMapa's bioma list, whose TileMapTextureId picks the sprite set for the
    /// tiles.
    /// </summary>
    [HideInInspector]
    public int idBioma;
    public int precoIlha;
    public GameObject SpriteInfo;
    public GameObject IconColor;
    /// <summary>
    /// Seconds left of the price shake: Buy sets 0.5 when the player cannot pay, and Update counts
    /// it down.
    /// </summary>
    public float ErrorAnimation;

    /// <summary>
    /// Sprite set loaded by MapaGeneration before any tile is textured; setTextura reads indexes up
    /// to 24, so it needs at least 25 entries.
    /// </summary>
    Sprite[] TileMapTexture;
    /// ##################################################################################################
    public int QuantidadePiso;
    public void StartSolo(bool newCreate)
    {
        precoIlha = GeradorMapa.GetPreco(positionPaiMatrix);

        PrefabGeneration = BancoDados.PrefabGeneration;
        // A new SoloGrup is created on each call and parents every tile built afterward.
        SoloGrup = new GameObject("SoloGrup");
        SoloGrup.transform.parent = transform;

        // Converts chunk coordinates to the top-left pixel of the chunk's block, flipping y
        // because texture rows count from the bottom. With UVScale 10, a 100-pixel-high texture
        // and PositionBase (2,3), the origin becomes (20, 69), and MapaGeneration reads rows 69
        // down to 60.
        PositionBase = new Vector2(PositionBase.x * GeradorMapa.UVScale, Gerar.height - 1 - PositionBase.y * GeradorMapa.UVScale);
        BinaryLeitura = new int[GeradorMapa.UVScale, GeradorMapa.UVScale];
        Preco.GetComponent<OutlineText>().baseDados = gameObject;
        // Spawn-area chunks are built at once: a new game places the player randomly, while a
        // loaded one restores the saved position for the current slot.
        if (AreaSpawn)
        {
            // Passes Load as true when resuming, so resources come from the save instead of being
            // rolled again.
            MapaGeneration(!newCreate);
            if (newCreate)
            {
                GetComponent<GeradorRecursos>().randomSpawn(BancoDados.PlayerAtual, 0, true, Vector2.zero);
            }
            else
            {
                BancoDados.PlayerAtual.transform.position = new Vector3(
                    PlayerPrefs.GetFloat(SaveAndLoad.SlotSave + "Player_Pos_x"),
                    PlayerPrefs.GetFloat(SaveAndLoad.SlotSave + "Player_Pos_y"),
                    PlayerPrefs.GetFloat(SaveAndLoad.SlotSave + "Player_Pos_z"));
            }
            // However the player was placed, its height is forced to 0.35.
            BancoDados.PlayerAtual.transform.position = new Vector3(BancoDados.PlayerAtual.transform.position.x, 0.35f, BancoDados.PlayerAtual.transform.position.z);
            BancoDados.PlayerAtual.name = "Player";
            // Marks the spawn chunk as bought in the current save slot.
            PlayerPrefs.SetInt(SaveAndLoad.SlotSave+"Chunk_" + (int)positionPaiMatrix.x + "x" + (int)positionPaiMatrix.y + "_Buy",1);
        }
    }
    public void Update()
    {
        // The angle is sin(t·5π)·10°, with a period of 0.4 s, so the 0.5 s set by Buy gives one
        // and a quarter swings before snapping back to zero.
        if (ErrorAnimation > 0)
        {
            Preco.transform.localEulerAngles = new Vector3(0, Mathf.Sin(ErrorAnimation * Mathf.PI * 5) * 10, 0);
            ErrorAnimation -= Time.deltaTime * 1;
        }
        else
        {
            Preco.transform.localEulerAngles = Vector3.zero;
        }
    }
    /// <summary>
    /// Click handler with two steps: a click on an unselected chunk selects it. A click on the
    /// selected chunk, with the price shown, buys it if the coins cover precoIlha or FreeCraft is
    /// on.
    /// </summary>
    public void Buy()
    {
        // Any running shake is cut off first, so a repeated failure restarts it from the
        // beginning.
        ErrorAnimation = 0;
        if (Preco.activeSelf)
        {
            if (Active && (precoIlha<=BancoDados.PlayerAtual.GetComponent<Inventario>().Coin || Configuration.FreeCraft))
            {
                // Under FreeCraft the chunk costs nothing and the coins are untouched.
                if (!Configuration.FreeCraft)
                {
                    BancoDados.PlayerAtual.GetComponent<Inventario>().Coin -= precoIlha;
                }
                // Builds the tiles and rolls fresh resources, then records the purchase in the
                // map, the save slot and the full save.
                MapaGeneration(false);
                GeradorMapa.thisPrefab.GetComponent<GeradorMapa>().ilhasCompradas[(int)positionPaiMatrix.x, (int)positionPaiMatrix.y] = true;
                GeradorMapa.thisPrefab.GetComponent<GeradorMapa>().ilhasCompras++;
                Hud.saveTempAba = -1;
                // Makes this chunk GeradorMapa.AtualBuy through BuyIcon(false), so the check at
                // the end leaves it alone.
                BuyIcon(false);
                PlayerPrefs.SetInt(SaveAndLoad.SlotSave + "Chunk_" + (int)positionPaiMatrix.x + "x" + (int)positionPaiMatrix.y + "_Buy", 1);
                SaveAndLoad.SaveAll();
            }
            else
            {
                // Recolors the current selection through BuyIcon(false), which keeps it selected.
                // When that selection is this chunk and it cannot be paid for, the shake below
                // follows.
                if (GeradorMapa.AtualBuy)
                {
                    GeradorMapa.AtualBuy.GetComponent<GeradorSolo>().BuyIcon(false);
                }

                if (Active && precoIlha > BancoDados.PlayerAtual.GetComponent<Inventario>().Coin)
                {
                    ErrorAnimation = 0.5f;
                }
            }
        }

        // Passing Active inverts it, so an unselected chunk that is not the current selection
        // becomes selected and takes over from the previous one.
        if (gameObject != GeradorMapa.AtualBuy)
        {
            BuyIcon(Active);
        }
    }
    /// <summary>
    /// Stores !ActiveNew in Active. BuyIcon(false) selects this chunk, shows SpriteInfo and
    /// deselects any other chunk held in GeradorMapa.AtualBuy through BuyIcon(true); BuyIcon(true)
    /// hides it and clears AtualBuy.
    /// </summary>
    public void BuyIcon(bool ActiveNew)
    {
        UpdateColor();
        Active = !ActiveNew;
        SpriteInfo.SetActive(Active);
        if (Active)
        {
            // Skipping itself matters, because calling BuyIcon(true) on this chunk would turn its
            // own Active back to false.
            if (GeradorMapa.AtualBuy != null && gameObject != GeradorMapa.AtualBuy)
            {
                GeradorMapa.AtualBuy.GetComponent<GeradorSolo>().BuyIcon(true);
            }
            GeradorMapa.AtualBuy = gameObject;
        }
        else
        {
            GeradorMapa.AtualBuy = null;
        }
    }
    /// <summary>
    /// Green when the player can afford precoIlha or FreeCraft is on, red otherwise; 50 coins
    /// against a price of 80 gives (255,0,0). With no player, the coins count as 0.
    /// </summary>
    public void UpdateColor()
    {
        int betaCoin = !BancoDados.PlayerAtual ? 0 : BancoDados.PlayerAtual.GetComponent<Inventario>().Coin;

        bool util = Configuration.FreeCraft ? true : betaCoin >= precoIlha;
        FundoColor.GetComponent<SpriteRenderer>().color = new Color32((byte)(util ? 0 : 255), (byte)(!util ? 0 : 255), 0, (byte)100);
        IconColor.GetComponent<SpriteRenderer>().color = new Color32((byte)(util ? 0 : 255), (byte)(!util ? 0 : 255), 0, (byte)255);
    }

    /// <summary>
    /// Runs three passes: classify each cell from the texture, create and texture a tile for each
    /// floor or cliff cell, then add a cliff row below the grid for floor cells in its last row.
    /// Resources are generated or loaded afterward, and the chunk is saved.
    /// </summary>
    public void MapaGeneration(bool Load)
    {
        SpriteInfo.SetActive(false);
        int contTotal = 0;
        QuantidadePiso = 0;

        /// GeradorDoMapa
        for (int cont = 0; cont < GeradorMapa.UVScale; cont++)
        {
            for (int cont1 = 0; cont1 < GeradorMapa.UVScale; cont1++)
            {
                // Row cont is read cont pixels below the origin, and column cont1 that many pixels
                // to its right.
                Color32 tempMat = Gerar.GetPixel((int)PositionBase.x + cont1, (int)PositionBase.y - cont);
                int temp = (tempMat.r + tempMat.g + tempMat.b) / 3;
                // A pixel brighter than 127 on average is floor. A dark pixel becomes 2 only when
                // the cell above is floor, so cliffs are one cell deep and row 0 holds none:
                // (200,200,200) gives 1, and a dark pixel right under it gives 2.
                BinaryLeitura[cont, cont1] = temp > 127 ? 1 : (cont > 0 ?(BinaryLeitura[cont - 1, cont1] != 1 ? 0 : 2) : 0);
                // Every cell but the very last is followed by a comma, so with UVScale 3 the text
                // reads 1,1,0, newline, 2,2,0, newline, 0,0,0.
                BinarioCode = BinarioCode + BinaryLeitura[cont, cont1] + ((cont == GeradorMapa.UVScale - 1 && cont1 == GeradorMapa.UVScale - 1) ? "" : ",");
                QuantidadePiso += BinaryLeitura[cont, cont1] != 1 ? 0 : 1;
                contTotal++;
            }
            BinarioCode = BinarioCode + (cont < GeradorMapa.UVScale - 1 ? "\n" : string.Empty);
        }

        // The sprite set is loaded here, before the tile pass, since setTextura indexes it.
        int CheckIDTileMapBioma = GeradorMapa.thisPrefab.GetComponent<GeradorMapa>().bioma[idBioma].TileMapTextureId;
        TileMapTexture = GeradorMapa.thisPrefab.GetComponent<GeradorMapa>().tileMap[CheckIDTileMapBioma].Sprites;

        contTotal = 0;
        for (int cont = 0; cont < GeradorMapa.UVScale; cont++)
        {
            for (int cont1 = 0; cont1 < GeradorMapa.UVScale; cont1++)
            {
                // Cells coded 0 get no tile.
                if (BinaryLeitura[cont, cont1] == 1)
                {

                    GameObject Atual = CreateSolo(cont, cont1, PrefabGeneration[0]);
                    int[] CheckTexture;
                    checkMatrix(cont, cont1, BinaryLeitura, out CheckTexture);
                    setTextura(Atual, CheckTexture, 1);
                    Atual.name = "Solo_" + cont + "x" + cont1;
                }
                else if (BinaryLeitura[cont, cont1] == 2)
                {
                    GameObject Atual = CreateSolo(cont, cont1, PrefabGeneration[1]);
                    int[] CheckTexture;
                    checkMatrix(cont, cont1, BinaryLeitura, out CheckTexture);
                    setTextura(Atual, CheckTexture, 2);
                    Atual.name = "Montanha_" + cont + "x" + cont1;
                    // Cliff tiles have their Animator switched off when
                    // Configuration.aguaAnimation is off.
                    if (!Configuration.aguaAnimation)
                    {
                        Atual.GetComponent<HitAnimation>().Pivot.GetComponent<Animator>().enabled = false;
                    }
                }
                contTotal++;
            }
        }
        // Floor cells in the last row have no row below them inside the grid, so each gets an
        // extra cliff tile at row UVScale, one step past the grid's edge.
        for (int cont = 0; cont < GeradorMapa.UVScale; cont++)
        {
            if (BinaryLeitura[GeradorMapa.UVScale - 1, cont] == 1)
            {
                GameObject Atual = CreateSolo(GeradorMapa.UVScale, cont, PrefabGeneration[1]);
                int[] CheckTexture = new int[9];
                if (cont - 1 >= 0)
                {
                    if(BinaryLeitura[GeradorMapa.UVScale - 1, cont - 1] == 1)
                    {
                        CheckTexture[3] = 1;
                    }
                }
                if(cont + 1 <= GeradorMapa.UVScale - 1)
                {
                    if (BinaryLeitura[GeradorMapa.UVScale - 1, cont + 1] == 1)
                    {
                        CheckTexture[5] = 1;
                    }
                }
                // The neighbourhood is taken around the floor cell above, so the cliff sprite
                // follows whether the cells left and right of that floor cell are non-empty.
                checkMatrix(GeradorMapa.UVScale - 1, cont, BinaryLeitura, out CheckTexture);
                setTextura(Atual, CheckTexture, 2);
                Atual.name = "Montanha_" + (GeradorMapa.UVScale - 1) + "x" + cont;
                if (!Configuration.aguaAnimation)
                {
                    Atual.GetComponent<HitAnimation>().Pivot.GetComponent<Animator>().enabled = false;
                }
            }
        }

        /// Recursos...
        if(!Load)
        {
            // New chunks roll fresh resources, while loading restores the saved ones.
            GerarRescursos();
        }
        else
        {
            GetComponent<GeradorRecursos>().LoadRecursos();
        }

        // Saving and updateStringCode run last, once the resources are in place.
        SaveAndLoad.SaveChunk((int)positionPaiMatrix.x, (int)positionPaiMatrix.y);
        GetComponent<GeradorRecursos>().updateStringCode();
    }

    /// <summary>
    /// Spawns resources numbering 15–20% of the floor cells, and integer Random.Range excludes its
    /// maximum. For example, 40 floor cells give Range(6, 8), so 6 or 7, and fewer than 7 floor
    /// cells give none.
    /// </summary>
    public void GerarRescursos()
    {
        /// Solo...

        int Quantidade = UnityEngine.Random.Range((int)(QuantidadePiso * 0.15f), (int)(QuantidadePiso * 0.20f));
        for (int cont = 0; cont < Quantidade; cont++)
        {
            GetComponent<GeradorRecursos>().SpawnRecurso();
        }

        /// Inimigos
        if (AreaSpawn)
        {
            // Spawn-area chunks also get 2 or 3 enemies, since the integer maximum is exclusive.
            int QuantidadeEnemy = UnityEngine.Random.Range(2, 4);
            for (int cont = 0; cont < QuantidadeEnemy; cont++)
            {
                GameObject Enemy4 = GetComponent<GeradorRecursos>().SpawnPrefab(1, -1);
                GetComponent<GeradorRecursos>().randomSpawn(Enemy4, 1, true, Vector2.zero);
            }
        }
    }

    /// <summary>
    /// Places a tile at the chunk's position under SoloGrup, then offsets it so the grid is
    /// centred. With UVScale 10, columns run from x = -4.5 to 4.5 and rows from z = 4.5 to -4.5,
    /// with row 10 at -5.5. UVScale/2 is integer division, so an odd UVScale shifts the grid by
    /// half a cell.
    /// </summary>
    public GameObject CreateSolo(int cont, int cont1, GameObject Prefab)
    {
        GameObject Atual = Instantiate(Prefab, transform.position, transform.rotation);
        Atual.transform.parent = SoloGrup.gameObject.transform;
        Atual.transform.localPosition += new Vector3(-(GeradorMapa.UVScale/2-0.5f) + cont1, 0, (GeradorMapa.UVScale / 2 - 0.5f) - cont);
        // The 90° turn about x lays the sprite flat on the ground.
        Atual.transform.localEulerAngles = new Vector3(90, 0, 0);
        ReservPrefab[cont * (GeradorMapa.UVScale-1) + (cont1 + (cont == 0 ? 0 : 1))] = Atual;
        return Atual;
    }
    /// <summary>
    /// Fills a 3×3 neighbourhood in reading order: index 0 is top-left, 4 is the cell itself
    /// (always 1) and 8 is bottom-right, with the top row taken from row cont-1. Neighbours outside
    /// the grid stay 0, and the rest keep their 0/1/2 codes.
    /// </summary>
    public void checkMatrix(int cont, int cont1, int[,] BinaryLeitura, out int[] Resposta)
    {
        int[] CheckTexture = new int[9]
        {
            0,0,0,
            0,1,0,
            0,0,0,
        };
        if (cont > 0)
        {
            if (cont1 - 1 >= 0)
            {
                CheckTexture[0] = BinaryLeitura[cont - 1, cont1 - 1];
            }
            CheckTexture[1] = BinaryLeitura[cont - 1, cont1];
            if (cont1 + 1 <= GeradorMapa.UVScale - 1)
            {
                CheckTexture[2] = BinaryLeitura[cont - 1, cont1 + 1];
            }
        }

        if (cont1 - 1 >= 0)
        {
            CheckTexture[3] = BinaryLeitura[cont, cont1 - 1];
        }
        if (cont1 + 1 <= GeradorMapa.UVScale - 1)
        {
            CheckTexture[5] = BinaryLeitura[cont, cont1 + 1];
        }

        if (cont < GeradorMapa.UVScale - 1)
        {
            if (cont1 - 1 >= 0)
            {
                CheckTexture[6] = BinaryLeitura[cont + 1, cont1 - 1];
            }
            CheckTexture[7] = BinaryLeitura[cont + 1, cont1];
            if (cont1 + 1 <= GeradorMapa.UVScale - 1)
            {
                CheckTexture[8] = BinaryLeitura[cont + 1, cont1 + 1];
            }
        }
        Resposta = CheckTexture;
    }
    /// <summary>
    /// Rotates a 3×3 index clockwise by 90° per step: corners go 0→2→8→6→0 and edges go 1→5→7→3→1,
    /// while 4 and any other value stay put. For example, CheckPos(1, 2) gives 7, so testing the
    /// top at rotation 2 looks at the bottom.
    /// </summary>
    private int CheckPos(int position, int rotation)
    {
        int CheckPosition = position;
        for (int cont = rotation; cont > 0; cont--)
        {
            if (CheckPosition == 0)
            {
                CheckPosition = 2;
            }
            else if (CheckPosition == 1)
            {
                CheckPosition = 5;
            }
            else if (CheckPosition == 2)
            {
                CheckPosition = 8;
            }
            else if (CheckPosition == 3)
            {
                CheckPosition = 1;
            }
            else if (CheckPosition == 5)
            {
                CheckPosition = 7;
            }
            else if (CheckPosition == 6)
            {
                CheckPosition = 0;
            }
            else if (CheckPosition == 7)
            {
                CheckPosition = 3;
            }
            else if (CheckPosition == 8)
            {
                CheckPosition = 6;
            }
        }
        return CheckPosition;
    }
    /// <summary>
    /// Picks the sprite for a tile, starting from sprite 24. Type 1 (floor) tests the whole
    /// neighbourhood unrotated, then tries four rotations; at rotation r the tile also turns -90r°
    /// about z, so one sprite covers a pattern in all four orientations. Type 2 (cliff) uses only
    /// the left and right neighbours, and any other type gets sprite 23.
    /// </summary>
    public void setTextura(GameObject Atual, int[] CheckTexture, int TypeTexture)
    {

        /// Pega a atual textura
        SpriteRenderer Textura = Atual.GetComponent<SpriteRenderer>();
        Textura.sprite = TileMapTexture[24];
        // Check ends the search once a pattern matches.
        bool Check = false;
        int DefaultThreeMat = 8;
        if (TypeTexture == 1)
        {
            /// Para separar em 4 combinações como se fosse girar a matriz.
            for (int cont = 0; cont < 1; cont++)
            {
                if (CheckTexture[CheckPos(0, cont)] == 1 && CheckTexture[CheckPos(1, cont)] == 1 && CheckTexture[CheckPos(2, cont)] == 1 &&
                    CheckTexture[CheckPos(3, cont)] == 1 && CheckTexture[CheckPos(5, cont)] == 1 &&
                    CheckTexture[CheckPos(6, cont)] == 1 && CheckTexture[CheckPos(7, cont)] == 1 && CheckTexture[CheckPos(8, cont)] == 1)
                {
                    Textura.sprite = TileMapTexture[10];
                    Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                    Check = true;
                } /// Igual
                else if (CheckTexture[CheckPos(0, cont)] != 1 && CheckTexture[CheckPos(1, cont)] != 1 && CheckTexture[CheckPos(2, cont)] != 1 &&
                         CheckTexture[CheckPos(3, cont)] != 1 && CheckTexture[CheckPos(5, cont)] != 1 &&
                         CheckTexture[CheckPos(6, cont)] != 1 && CheckTexture[CheckPos(7, cont)] != 1 && CheckTexture[CheckPos(8, cont)] != 1)
                {
                    Textura.sprite = TileMapTexture[8];
                    Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                    Check = true;
                } /// Diferente
                else if (CheckTexture[CheckPos(0, cont)] != 1 && CheckTexture[CheckPos(1, cont)] == 1 && CheckTexture[CheckPos(2, cont)] != 1 &&
                         CheckTexture[CheckPos(3, cont)] == 1 && CheckTexture[CheckPos(5, cont)] == 1 &&
                         CheckTexture[CheckPos(6, cont)] != 1 && CheckTexture[CheckPos(7, cont)] == 1 && CheckTexture[CheckPos(8, cont)] != 1)
                {
                    Textura.sprite = TileMapTexture[5];
                    Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                    Check = true;
                } /// Centro
            }
            // Tries rotations 0 to 3. A neighbour coded 2 counts as non-floor in every test, since
            // only 1 is compared.
            for (int cont = 0; cont < 4; cont++)
            {
                if (!Check)
                {
                    // Top and left are not floor, giving an outer corner; the right, bottom and
                    // bottom-right neighbours choose the variant.
                    if (CheckTexture[CheckPos(1, cont)] != 1 && CheckTexture[CheckPos(3, cont)] != 1)
                    { /// 3 Lados

                        if (CheckTexture[CheckPos(5, cont)] == 1 && CheckTexture[CheckPos(7, cont)] == 1 && CheckTexture[CheckPos(8, cont)] == 1)
                        {
                            Textura.sprite = TileMapTexture[0];
                            Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                            Check = true;
                        } /// Interno
                        else if (CheckTexture[CheckPos(5, cont)] == 1 && CheckTexture[CheckPos(7, cont)] == 1 && CheckTexture[CheckPos(8, cont)] != 1)
                        {
                            Textura.sprite = TileMapTexture[2];
                            Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                            Check = true;
                        } /// Interno 2
                        else if (CheckTexture[CheckPos(5, cont)] != 1 && CheckTexture[CheckPos(7, cont)] == 1)/// Normal
                        {
                            Textura.sprite = TileMapTexture[4];
                            Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                            Check = true;
                        }

                        // This fallback sets a sprite but leaves Check false, so a later rotation
                        // can still replace it; under AbaGodMod it uses 16 instead of 8.
                        if (!Check)
                        {
                            Textura.sprite = (!Configuration.AbaGodMod) ? TileMapTexture[DefaultThreeMat] : TileMapTexture[16];
                        } /// Independente
                    }
                    else if (CheckTexture[CheckPos(1, cont)] != 1)
                    {  /// 2 Lados

                        // Reached when only the top is not floor and the left is, giving a
                        // straight edge with variants chosen by the remaining neighbours.
                        if (CheckTexture[CheckPos(3, cont)] == 1 && CheckTexture[CheckPos(5, cont)] == 1 &&
                            CheckTexture[CheckPos(6, cont)] == 1 && CheckTexture[CheckPos(7, cont)] == 1 && CheckTexture[CheckPos(8, cont)] == 1)
                        {
                            Textura.sprite = TileMapTexture[1];
                            Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                            Check = true;
                        } /// Interno
                        else if (CheckTexture[CheckPos(3, cont)] == 1 && CheckTexture[CheckPos(5, cont)] == 1 &&
                                 CheckTexture[CheckPos(7, cont)] != 1)
                        {
                            Textura.sprite = TileMapTexture[6];
                            Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                            Check = true;
                        } /// Interno 2
                        else if (CheckTexture[CheckPos(3, cont)] == 1 && CheckTexture[CheckPos(5, cont)] == 1 &&
                                 CheckTexture[CheckPos(6, cont)] != 1 && CheckTexture[CheckPos(7, cont)] == 1 && CheckTexture[CheckPos(8, cont)] != 1)
                        {
                            Textura.sprite = TileMapTexture[7];
                            Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                            Check = true;
                        } /// Interno 3
                        else if (CheckTexture[CheckPos(3, cont)] == 1 && CheckTexture[CheckPos(5, cont)] == 1 &&
                                 CheckTexture[CheckPos(6, cont)] == 1 && CheckTexture[CheckPos(7, cont)] == 1 && CheckTexture[CheckPos(8, cont)] != 1)
                        {
                            Textura.sprite = TileMapTexture[11];
                            Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                            Check = true;
                        } /// Interno 4
                        else if (CheckTexture[CheckPos(3, cont)] == 1 && CheckTexture[CheckPos(5, cont)] == 1 &&
                                 CheckTexture[CheckPos(6, cont)] != 1 && CheckTexture[CheckPos(7, cont)] == 1 && CheckTexture[CheckPos(8, cont)] == 1)
                        {
                            Textura.sprite = TileMapTexture[12];
                            Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                            Check = true;
                        } /// Interno 5

                        // Same fallback as above, with 17 under AbaGodMod.
                        if (!Check)
                        {
                            Textura.sprite = (!Configuration.AbaGodMod) ? TileMapTexture[DefaultThreeMat] : TileMapTexture[17];
                        } /// Indepedente
                    }
                    else
                    {  /// 1 Lados
                        // Top and left are floor but the top-left corner is not, giving an inner
                        // corner refined by the other corners.
                        if (CheckTexture[CheckPos(0, cont)] != 1 && CheckTexture[CheckPos(1, cont)] == 1 && CheckTexture[CheckPos(3, cont)] == 1)
                        { /// Direita

                            if (CheckTexture[CheckPos(2, cont)] == 1 && CheckTexture[CheckPos(6, cont)] == 1 && CheckTexture[CheckPos(8, cont)] == 1 &&
                                CheckTexture[CheckPos(5, cont)] == 1 && CheckTexture[CheckPos(7, cont)] == 1)
                            {
                                Textura.sprite = TileMapTexture[3];
                                Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                                Check = true;
                            } /// Interno
                            else if (CheckTexture[CheckPos(2, cont)] != 1 && CheckTexture[CheckPos(6, cont)] == 1 && CheckTexture[CheckPos(8, cont)] == 1 &&
                                     CheckTexture[CheckPos(5, cont)] == 1 && CheckTexture[CheckPos(7, cont)] == 1)
                            {
                                Textura.sprite = TileMapTexture[13];
                                Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                                Check = true;
                            } /// Interno 2
                            else if (CheckTexture[CheckPos(2, cont)] == 1 && CheckTexture[CheckPos(6, cont)] == 1 && CheckTexture[CheckPos(8, cont)] != 1 &&
                                     CheckTexture[CheckPos(5, cont)] == 1 && CheckTexture[CheckPos(7, cont)] == 1)
                            {
                                Textura.sprite = TileMapTexture[9];
                                Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                                Check = true;
                            } /// Interno 3
                            else if (CheckTexture[CheckPos(2, cont)] != 1 && CheckTexture[CheckPos(6, cont)] != 1 && CheckTexture[CheckPos(8, cont)] == 1 &&
                                     CheckTexture[CheckPos(5, cont)] == 1 && CheckTexture[CheckPos(7, cont)] == 1)
                            {
                                Textura.sprite = TileMapTexture[14];
                                Atual.transform.localEulerAngles += new Vector3(0, 0, 90 * -cont);
                                Check = true;
                            } /// Interno 4

                            // Same fallback again, with 18 under AbaGodMod.
                            if (!Check)
                            {
                                Textura.sprite = (!Configuration.AbaGodMod) ? TileMapTexture[DefaultThreeMat] : TileMapTexture[18];
                            } /// Independente

                        }
                        
                    }
                }
            }
        }else if (TypeTexture == 2)
        {
            // Chooses the cliff sprite by whether the left (3) and right (5) neighbours are
            // non-empty: right only gives 20, both give 21, left only gives 22, and neither gives
            // 23.
            if (CheckTexture[3] == 0 && CheckTexture[5] != 0)
            {
                Textura.sprite = TileMapTexture[20];
            }
            else if (CheckTexture[3] != 0 && CheckTexture[5] != 0)
            {
                Textura.sprite = TileMapTexture[21];
            }
            else if (CheckTexture[3] != 0 && CheckTexture[5] == 0)
            {
                Textura.sprite = TileMapTexture[22];
            }
            else if (CheckTexture[3] == 0 && CheckTexture[5] == 0)
            {
                Textura.sprite = TileMapTexture[23];
            }
            else
            {
                Textura.sprite = TileMapTexture[24];
            }
        }
        else
        {
            Textura.sprite = TileMapTexture[23];
        }
        // Every tile is enlarged by 1%, so neighbouring tiles overlap slightly.
        Atual.transform.localScale = Vector3.one * 1.01f;
    }
}
