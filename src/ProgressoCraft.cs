/*
 * Runs a repeating timer for a crafting queue or, when a Banking component is present, an endless
 * cycle. Update advances atualTime toward FinalTime and shows the progress frame. On completion it
 * counts the queue down and calls CraftBuild.Build, or counts up and plays the hit animation when
 * banking, then restarts the timer. UpdateStatus sets the queue size and the duration.
 */
using UnityEngine;

public class ProgressoCraft : MonoBehaviour {

    public GameObject Pivo;
    public GameObject SpriteCraft;
    public GameObject Progress;
    public GameObject ContItens;

    Sprite[] SpriteProgress;
    [HideInInspector]
    public float atualTime;
    [HideInInspector]
    public float FinalTime;
    [HideInInspector]
    public bool crafting;
    public int quantidadeBuild;

    int QuantUnidade;
    bool banking;

    public string speedSkillUnlock = string.Empty;
    public int speedSkillUnlockValue;
    public float speedSkillUnlockSpeed;

    void Start () {
        SpriteProgress = Hud.CircleProgress;
        // True when a Banking component is on this object.
        banking = GetComponent<Banking>();
    }
	
	void Update () {

        if (quantidadeBuild > 0 || banking)
        {

            if (atualTime <= FinalTime && FinalTime > 0)
            {
                atualTime += Time.deltaTime * 1;
                // With 9 frames, FinalTime 4 and atualTime 2 the frame is 2*8/4 = 4; Min holds the
                // last frame once the time passes FinalTime.
                Progress.GetComponent<SpriteRenderer>().sprite = SpriteProgress[Mathf.Min((int)(atualTime * (SpriteProgress.Length - 1) / FinalTime), SpriteProgress.Length - 1)];
            }else if(crafting && atualTime > FinalTime)
            {

                quantidadeBuild += banking ? 1 : -1;

                if (quantidadeBuild <= 0 && !banking)
                {
                    crafting = false;
                }

                if (banking)
                {
                    GetComponent<HitAnimation>().AplicativoHit();
                }else
                {
                    GetComponent<CraftBuild>().Build(QuantUnidade);
                }

                atualTime = 0;

                UpdateText();
            }else if(quantidadeBuild > 0 || banking)
            {
                // Reached when FinalTime is 0 or crafting is off; restarts the cycle from zero
                // with the current values.
                UpdateStatus(FinalTime, SpriteCraft.GetComponent<SpriteRenderer>().sprite, quantidadeBuild, QuantUnidade, 0);
            }

        }

        Pivo.SetActive((atualTime <= FinalTime && crafting) || banking);

	}

    public void UpdateText()
    {
        // When the queue is empty and the object is not banking, the old count text stays.
        if (ContItens)
        {
            if (banking || quantidadeBuild > 0)
            {
                ContItens.GetComponent<OutlineText>().UpdateText(string.Empty + quantidadeBuild, 11, Color.white, Color.black, 0.25f);
            }
        }
    }

    public void UpdateStatus(float DelayCraft, Sprite ItemImage, int QuantidadeCraft, int quantUnidade, float atualTimeStart = 0)
    {
        quantidadeBuild = QuantidadeCraft;
        QuantUnidade = quantUnidade;
        crafting = QuantidadeCraft > 0 || banking ? true : false;
        atualTime = atualTimeStart;

        if (speedSkillUnlock != string.Empty && speedSkillUnlock != " " && PlayerPrefs.GetInt(SaveAndLoad.SlotSave + speedSkillUnlock) == speedSkillUnlockValue)
        {
            // Example: a delay of 8 with speedSkillUnlockSpeed 0.25 becomes 6.
            DelayCraft *= (1 - speedSkillUnlockSpeed);
        }

        FinalTime = DelayCraft;

        SpriteCraft.GetComponent<SpriteRenderer>().sprite = ItemImage;
        UpdateText();
    }
}
