/*
 * Holds the player's bag: a fixed array of slots whose usable size grows with an upgrade, a coin
 * count, and five hotbar entries that point at slots. Start restores slots, selection, size and
 * coins from PlayerPrefs under the current SaveAndLoad.SlotSave prefix. Recolheu adds picked-up
 * items, and UpdateIventario then empties unusable slots, refreshes names and icons from
 * BancoDados.drops and rebuilds the hotbar. A full save runs one second after Start and again one
 * second after each forceSave call.
 */
using UnityEngine;

public class Inventario : MonoBehaviour
{ 
    /// <summary>
    /// Slot entry; ID 0 marks an empty slot.
    /// </summary>
    [System.Serializable]
    public class Itens
    {
        public string Nome;
        public int ID;
        public int Quantidade;
        public Texture Texture;
    }
    public int SelectItem;

    /// <summary>
    /// Only the first IventarioTamanho slots are usable; UpdateIventario empties the rest.
    /// </summary>
    public Inventario.Itens[] itens = new Inventario.Itens[50];
    [HideInInspector]
    public int  IventarioTamanho = 20;

    /// <summary>
    /// Bag slot indices shown on the hotbar; -1 means empty.
    /// </summary>
    public int[] HotBarUse=new int[5];

    public int Coin;
    public AudioClip CatchItem;
    /// <summary>
    /// Starts true so a full save runs one second after loading.
    /// </summary>
    bool forceSaveBool = true;

    // Use this for initialization
    void Start()
    {
        SelectItem = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_SelectItem");

        for (int i = 0; i < itens.Length; i++)
        {
            itens[i].ID = PlayerPrefs.GetInt(SaveAndLoad.SlotSave+"Player_Bag" + i);
            itens[i].Quantidade = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Bag" + i + "_Quant");
        }

        // Size is read here but recomputed from the bag upgrade whenever UpdateIventario runs.
        IventarioTamanho = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Bag");

        GetComponent<CharacterController>().UpdateIventario(SelectItem);
        Coin = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Coin");
    }
    float forceSaveTime = 1;

    void Update()
    {

        // Counts forceSaveTime down, saves once, then waits for the next forceSave.
        if (forceSaveBool)
        {
            if (forceSaveTime > 0) {
                forceSaveTime -= Time.deltaTime * 1;
            }
            else {
                forceSaveBool = false;
                SaveAndLoad.SaveAll();
            }

        }
    }
    /// <summary>
    /// Usable size is 16 plus 2 per bag upgrade; for example, 2 upgrades give 20 slots.
    /// </summary>
    public void  UpdateIventario() {
        BancoDados bd = BancoDados.thisPrefab.GetComponent<BancoDados>();

        IventarioTamanho = 16 + (2 * PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Bag"));

        for (int i=0; i < itens.Length;i++) {
            // Slots beyond the size or with no quantity are emptied; a slot beyond the size that
            // still holds items first drops them into the world at the player, so shrinking the
            // bag loses nothing.
            if (i >= IventarioTamanho || itens[i].Quantidade <= 0) {
                itens[i].Nome = string.Empty;
                
                if (itens[i].ID>0 && itens[i].Quantidade > 0) {
                    DropItem.New(itens[i].ID, itens[i].Quantidade , transform.position,5f, Vector3.zero);
                }

                itens[i].ID = 0;
                itens[i].Quantidade = 0;

                itens[i].Texture = null;

            }
            else {
                // Occupied slots take their name and icon from the drop table, falling back to
                // entry 0's icon.
                itens[i].Nome = bd.drops[itens[i].ID].nome;
                if (bd.drops[itens[i].ID].icon.texture != null) {
                    itens[i].Texture = bd.drops[itens[i].ID].icon.texture;
                }
                else {
                    itens[i].Texture = bd.drops[0].icon.texture;
                }
            }
        }

        // First pass clears hotbar entries whose slot is now empty and removes duplicates, keeping
        // the earliest.
        for (int i = 0; i < HotBarUse.Length; i++)
        {
            if (HotBarUse[i] >= 0 && itens[HotBarUse[i]].Quantidade < 1)
            {
                HotBarUse[i] = -1;
            }
            for(int j=0; j < HotBarUse.Length; j++)
            {
                if (HotBarUse[i] == HotBarUse[j] && i != j)
                {
                    HotBarUse[j] = -1;
                }
            }
        }

        // Second pass fills each empty hotbar entry with the lowest bag slot that holds a tool,
        // weapon or consumable not already on the hotbar; liberado ends the search after one
        // assignment.
        for (int i = 0; i < HotBarUse.Length; i++)
        {
            if (HotBarUse[i] == -1)
            {
                bool liberado = true;
                for (int j = 0; j < itens.Length && liberado!=false; j++)
                {
                    if (itens[j].Quantidade>0 && (BancoDados.thisPrefab.GetComponent<BancoDados>().drops[itens[j].ID].typeItem == BancoDados.Drops.TypeItem.Ferramenta
                        || BancoDados.thisPrefab.GetComponent<BancoDados>().drops[itens[j].ID].typeItem == BancoDados.Drops.TypeItem.Arma
                        || BancoDados.thisPrefab.GetComponent<BancoDados>().drops[itens[j].ID].typeItem == BancoDados.Drops.TypeItem.Consumivel)
                        )
                    {
                        bool ebloquqeador = false;
                        for (int k = 0; k < HotBarUse.Length && !ebloquqeador; k++)
                        {
                            if (HotBarUse[k] == j)
                            {
                                ebloquqeador = true;
                            }
                           
                        }
                        if (!ebloquqeador)
                        {
                            liberado = false;
                            HotBarUse[i] = j;
                        }

                    }
                  
                }

            }
        }
    }


    /// <summary>
    /// Re-arms the delayed save; repeated calls within a second push it back.
    /// </summary>
    public void forceSave()
    {
        forceSaveBool = true;
        forceSaveTime = 1;
    }

    /// <summary>
    /// Adds QuantItem of IDitem: stacks onto the first usable slot with the same id, else takes the
    /// first empty slot, else drops the items back into the world. Items marked DestroyPegar skip
    /// the bag, and id 36 is added to Coin instead of a slot.
    /// </summary>
    public void Recolheu(int IDitem,int QuantItem) {

        Sounds.Create(transform.position, CatchItem, false, 1, false, 2);
        
        int idBagItem = 0;
        bool agregate = false;

        if (!BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDitem].DestroyPegar)
        {
            // Only usable slots are searched, and the second loop runs only when no matching stack
            // was found.
            for (int i = 0; i < IventarioTamanho && !agregate; i++)
            {
                if (itens[i].ID == IDitem)
                {
                    idBagItem = i;
                    agregate = true;
                }
            }

            for (int i = 0; i < IventarioTamanho && !agregate; i++)
            {
                if (itens[i].ID == 0)
                {
                    idBagItem = i;
                    agregate = true;
                    // Clears any leftover quantity so the new stack starts from zero.
                    itens[idBagItem].Quantidade = 0;
                }
            }
            if (IDitem == 36)
            {
                Coin += QuantItem;
            }
            else if (agregate)
            {
                itens[idBagItem].ID = IDitem;
                itens[idBagItem].Quantidade += QuantItem;
                itens[idBagItem].Nome = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDitem].nome;

                // Refreshes names, icons and the hotbar for the new item.
                UpdateIventario();
            }
            else
            {
                DropItem.New(IDitem, QuantItem, transform.position,5f, Vector3.zero);
            }
        }

        // Items whose drop entry names a save key that is neither empty nor a single space also
        // write its value to PlayerPrefs under the slot prefix and schedule a save, whether or not
        // they went into the bag.
        if (BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDitem].acessorios.nomeSave != string.Empty && BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDitem].acessorios.nomeSave != " ")
        {
            PlayerPrefs.SetInt(SaveAndLoad.SlotSave+"Player_" + BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDitem].acessorios.nomeSave, BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDitem].acessorios.valor);
            forceSave();
            Debug.Log(BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDitem].acessorios.nomeSave+"="+ BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDitem].acessorios.valor + ";"+ BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDitem].DestroyPegar);
        }
    }


}
