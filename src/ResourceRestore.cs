/*
 * Adds VidaRestore to the sibling Resource's VidaAtual at timed steps and asks an Arbusto or
 * ArmadilhaPeixe on the same object to update. It disables itself once VidaAtual reaches Vida.
 */
using UnityEngine;

public class ResourceRestore : MonoBehaviour
{
    public float Delay;
    [HideInInspector]
    public float atualDelay;
    public int VidaRestore = 1;

    void Start()
    {
        atualDelay = 0;
        // A zero amount would never refill, so it is forced to 1 and logged.
        if (VidaRestore == 0)
        {
            VidaRestore = 1;
            Debug.LogError(gameObject.name + " não foi definido uma vida para restaurar");
        }
    }

    void Update()
    {
        // The timer runs at twice real time, so VidaRestore points return every Delay / 2 seconds;
        // Delay 4 restores them every 2 seconds.
        atualDelay += Time.deltaTime * 2f; 
        if (atualDelay > Delay)
        {
            // Subtracting Delay instead of zeroing keeps any overshoot from a long frame for the
            // next step.
            atualDelay -= Delay;
            this.GetComponent<Resource>().VidaAtual += VidaRestore;
            if (this.GetComponent<Arbusto>())
                this.GetComponent<Arbusto>().UpdateArbusto();
            else if (this.GetComponent<ArmadilhaPeixe>())
                this.GetComponent<ArmadilhaPeixe>().UpdateArmadilha();
            else
                Debug.LogError(gameObject.name + ": não foi possivel restaurar a vida deste recurso");
        }

        // Checked every frame, so a full resource stops the timer and gets one last visual update.
        if (this.GetComponent<Resource>().VidaAtual >= this.GetComponent<Resource>().Vida)
        {
            this.enabled = false;
            if (this.GetComponent<Arbusto>())
                this.GetComponent<Arbusto>().UpdateArbusto();
            if (this.GetComponent<ArmadilhaPeixe>())
                this.GetComponent<ArmadilhaPeixe>().UpdateArmadilha();
        }
    }
}
