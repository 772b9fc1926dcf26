/*
 * Draws a floating health bar under the object's Resource component. It layers a frame, a trailing
 * bar that eases down toward current health, and the current health bar on top. The whole bar
 * fades with timeShow. Once timeShow drops below zero, the component disables itself, so showing
 * the bar again also requires re-enabling it.
 */
using UnityEngine;

public class LifeBar : MonoBehaviour
{   

    [HideInInspector]
    public float timeShow;
    float scaleGui;
    Texture[] BarTexture = new Texture[3];
    float VidaAtual;

    // Use this for initialization
    void Start()
    {
        scaleGui = Hud.scaleGui;

        BarTexture[0] = BancoDados.interfaceIcons[0];
        BarTexture[1] = BancoDados.interfaceIcons[3];
        BarTexture[2] = BancoDados.interfaceIcons[2];
    }

	void OnGUI () {
        if (Event.current.type == EventType.Repaint) {
            // Counted only on Repaint so that the several OnGUI passes in a frame subtract time
            // just once.
            timeShow -= Time.deltaTime * 1f;
        }
        Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
        Vector2 size = new Vector2(10 * scaleGui, 3 * scaleGui);
        // GUI space has its origin at the top left, so the screen y is flipped. The bar sits 6 *
        // scaleGui below the point, scaled by CursorExtends when that component is present.
        pos = new Vector3(pos.x - size.x / 2, Screen.height - pos.y - size.y / 2 + (GetComponent<CursorExtends>() == null ? 6 * scaleGui : 6 * scaleGui * (GetComponent<CursorExtends>().ScaleExtends)), pos.z);
        // Alpha is timeShow / 2, so the bar stays fully opaque while more than 2 seconds remain.
        GUI.color = new Color(1, 1, 1, timeShow / 2f);
        GUI.DrawTexture(new Rect(pos.x, pos.y, size.x, size.y), BarTexture[0]);

        // Clamps the Resource's own current health to its maximum before the widths are computed.
        if (GetComponent<Resource>().VidaAtual > GetComponent<Resource>().Vida) {
            GetComponent<Resource>().VidaAtual = GetComponent<Resource>().Vida;
        }
        if (Event.current.type == EventType.Repaint) {
            VidaAtual = Mathf.Lerp(VidaAtual, GetComponent<Resource>().VidaAtual, Time.deltaTime * 1f);
        }
        // The trailing value only eases downward; when health rises it snaps up at once.
        if (VidaAtual < GetComponent<Resource>().VidaAtual) {
            VidaAtual = GetComponent<Resource>().VidaAtual;
        }
        if (VidaAtual > 0) {
            // Widths leave a 0.75 * scaleGui margin on each side. At half health the fill is 4.25
            // * scaleGui of the 8.5 * scaleGui inner width.
            GUI.DrawTexture(new Rect(pos.x + (0.75f * scaleGui), pos.y + (0.75f * scaleGui), VidaAtual * (size.x - (1.5f * scaleGui)) / GetComponent<Resource>().Vida, size.y - (1.5f * scaleGui)), BarTexture[2]);
        }
        if (GetComponent<Resource>().VidaAtual > 0) {
            GUI.DrawTexture(new Rect(pos.x + (0.75f * scaleGui), pos.y + (0.75f * scaleGui), GetComponent<Resource>().VidaAtual * (size.x - (1.5f * scaleGui)) / GetComponent<Resource>().Vida, size.y - (1.5f * scaleGui)), BarTexture[1]);
        }
        
        GUI.color = Color.white;
        if (timeShow < 0) {
            this.enabled = false;
        }
	}
}
