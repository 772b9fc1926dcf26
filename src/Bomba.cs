/*
 * A timed bomb: each frame it counts toward DelayTime, fading in the CircleFade marker and
 * wobbling its sprite ever faster, then damages what lies within areaExplosion, destroys itself
 * and calls CamAnimation.HitAnimation. Objects with a Resource take damage falling linearly to
 * zero at the radius; those with only a CharacterController take the fixed danoBombPlayer.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class Bomba : MonoBehaviour
{
    public float areaExplosion = 2.5f;
    public int danoBomb = 45;
    public int danoBombPlayer = 2;
    public GameObject CircleFade;
    public GameObject SpritePrefab;
    public Color32 ColorFade;
    public float DelayTime;
    float contTime;
    bool Explosion;
    private void Start()
    {
        SpritePrefab.GetComponent<SpritWhit>().activeHit(-0.3f, 0.01f);
        // The marker scales with the radius: the default 2.5 gives 1.1, a radius of 5 gives 2.1.
        CircleFade.transform.localScale = Vector3.one * (areaExplosion/2.5f + 0.1f);
    }
    private void Update()
    {
        contTime += Time.deltaTime * 1;
        // Alpha climbs linearly from 0 to 200 over the fuse, reaching 100 halfway.
        CircleFade.GetComponent<SpriteRenderer>().color = new Color32(ColorFade.r, ColorFade.g, ColorFade.b, (byte)(200 * (contTime / DelayTime)));
        // The frequency grows with progress, so the ±0.15 scale pulse quickens toward detonation.
        float Animation = (Mathf.Sin(contTime * (20 * (contTime / DelayTime))) * 0.15f);
        SpritePrefab.transform.localScale = new Vector3(1 + Animation, 1 + Animation, 1);

        if (contTime > DelayTime)
        {
            Explosion = true;
            contTime = 0;
            AplicExplosion();
            Destroy(gameObject);
            CamAnimation.HitAnimation(5.0f);
        }
    }
    void AplicExplosion()
    {
        RaycastHit[] hits = Physics.SphereCastAll(transform.position, areaExplosion, Vector3.up, 0);
        for (int cont = 0; cont < hits.Length; cont++)
        {
            GameObject Atual = hits[cont].transform.gameObject;
            if (Atual.GetComponent<Resource>())
            {
                // With danoBomb 45 and radius 2.5, an object 1.25 away gets 22.5, truncated to 22.
                // A Resource that also has a CharacterController takes only 1.
                float DamageResourse = danoBomb - Vector3.Distance(Atual.transform.position, transform.position) * danoBomb / areaExplosion;
                if (DamageResourse > 0)
                {
                    Atual.GetComponent<Resource>().Interagir(gameObject, Atual.GetComponent<CharacterController>() ? 1 : (int)DamageResourse, 0, Random.Range(0, 200), false);
                }
            }
            else if (Atual.GetComponent<CharacterController>())
            {
                Atual.GetComponent<CharacterController>().ReceiveDamage(danoBombPlayer);
            }
        }
    }
}
