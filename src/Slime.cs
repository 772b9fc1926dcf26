/*
 * Makes a monster hop toward the current player and hit any character standing where it lands. A
 * counter that runs only while the slime is still calls findNewPosition after DelayAtack seconds;
 * when a target is picked, MotionPlayer steers toward it each frame, Update moves it, and after
 * landing a short window lets Damage run once. AnimationSlime and the tint kept in
 * EnemyColorAtaque give squash and flash feedback every frame.
 */
using UnityEngine;

public class Slime : MonoBehaviour
{
    public float tempAtack;//temporizador para ataque;
    public float DelayAtack;//Delay para o ataque
    private float TempDelayAtack;
    public GameObject Enemy;//player a ser procurado;
    public GameObject PivoSprite;
    private Vector3 newPosition;
    private Vector2 Motion;
    private bool movimentation;
    private float distanceEnemy;
    public float MaxFindDistance;
    public Vector2 JumpMotion;
    void Start()
    {
        //pegando vartor da cor 
        spriteColor = GetComponent<HitAnimation>().PrefabSprite.GetComponent<SpriteRenderer>();
        EnemyColorAtaque = (Color32)(Color.white);
        newPosition = transform.position;
        movimentation = false;
        TempDelayAtack = tempAtack;
        //pegar
        GetComponent<HitAnimation>().PrefabSprite.GetComponent<SpritWhit>().StartComponent();
    }
    private bool Atacando;
    // Update is called once per frame
    private float DistanceFinalPosition;
    void Update()
    {
        //pegar distancia end point
        DistanceFinalPosition = Vector3.Distance(new Vector3(newPosition.x, 0, newPosition.z), new Vector3(transform.position.x, 0, transform.position.z));
        // The counter only runs while the slime stands still, so the wait before the next hop
        // starts on landing.
        TempDelayAtack += Time.deltaTime * (movimentation ? 0 : 1);
        GetComponent<SphereCollider>().isTrigger = movimentation;
        //Ativar Temporizador ataque
        if (TempDelayAtack > DelayAtack)
        {
            findNewPosition();
            // Starting at -0.1 keeps the damage window shut until the slime has stood still for a
            // tenth of a second.
            TempDelayAtack = -0.1f;
        }
        // Damage runs once per hop: MotionPlayer sets AplicarDano on every moving frame and Damage
        // clears it. distanceEnemy above 0.01 means a hop toward the player has been picked.
        if (TempDelayAtack < tempAtack && movimentation == false && TempDelayAtack >= 0 && (distanceEnemy > 0.01f) && AplicarDano)
        {
            Damage();
        }
        if (movimentation)
        {
            Atacando = movimentation && Atacando;
        }

        AnimationSlime();
        MotionPlayer();
        // Motion has unit length, so dividing by MovVelocidade makes each hop last about
        // MovVelocidade seconds whatever its length; a 4-unit hop with MovVelocidade 1 moves 4
        // units a second and lands after about 1 second.
        transform.position += new Vector3(Motion.x, 0, Motion.y) * Time.deltaTime * (distanceEnemy / MovVelocidade);
        //Retono de cor
        EnemyColorAtaque = (Color32)Color.Lerp(EnemyColorAtaque, Color.white, Time.deltaTime * 1);
    }
    private float animationSlime;
    private float atualForceAnimation;
    public void AnimationSlime()
    {
        // Squash speed eases toward 15 during the damage window and toward 1 otherwise.
        atualForceAnimation = Mathf.Lerp(atualForceAnimation, ((TempDelayAtack < tempAtack && movimentation == false) ? 15 : 1), Time.deltaTime * 1);
        animationSlime += Time.deltaTime * atualForceAnimation;
        float power = 0.25f;
        GetComponent<HitAnimation>().Pivot.transform.localScale = new Vector3(1 + Mathf.Sin(animationSlime) * power, 1 + Mathf.Cos(animationSlime) * power, 1);
    }
    public void Damage()
    {
        atualForceAnimation = 15;
        EnemyColorAtaque = (Color32)(Color.red);
        AplicarDano = false;
        // Every hit within radius 0.5 that carries a CharacterController takes DanoMonstro, so
        // several characters can be hurt at once.
        for (int i = 0; i < Physics.SphereCastAll(transform.position, 0.5f, Vector3.up).Length; i++)
        {
            GameObject X = Physics.SphereCastAll(transform.position, 0.5f, Vector3.up)[i].transform.gameObject;
            if (X.GetComponent<CharacterController>())
            {
                //Dano direto ao player
                X.GetComponent<CharacterController>().ReceiveDamage(DanoMonstro);
            }
        }

    }
    public int Agressividade;
    public void findNewPosition()
    {
        Enemy = BancoDados.PlayerAtual;
        int M = Random.Range(0, 100);
        // Random.Range with ints gives 0 to 99, so Agressividade acts as a percent chance: 100 or
        // more always tries, 0 or less never does.
        if (Enemy && Agressividade > M)
        {
            float DisFic = Vector3.Distance(new Vector3(Enemy.transform.position.x, 0, Enemy.transform.position.z), new Vector3(transform.position.x, 0, transform.position.z));
            if (DisFic < MaxFindDistance)
            {
                GetComponent<HitAnimation>().AplicativoHit();
                Atacando = true;
                newPosition = Enemy.transform.position;
                distanceEnemy = Vector3.Distance(new Vector3(newPosition.x, 0, newPosition.z), new Vector3(transform.position.x, 0, transform.position.z));
                GetComponent<HitAnimation>().PrefabSprite.GetComponent<SpritWhit>().activeHit(3, 1);
            }
        }
    }
    private Color32 EnemyColorAtaque;
    private SpriteRenderer spriteColor;
    private bool AplicarDano;
    public float MovVelocidade = 1;
    public int DanoMonstro = 1;
    public void MotionPlayer()
    {
        spriteColor.color = EnemyColorAtaque;
        // Rotation falls from π at take-off to 0 at landing, so its sine traces one arc. Halfway
        // through a 4-unit hop, with 2 units left, it is π/2, which gives the full jump height:
        // JumpMotion.y while attacking, JumpMotion.x otherwise.
        float Rotation = (movimentation && distanceEnemy > 0.05f) ? DistanceFinalPosition * Mathf.PI / (distanceEnemy) : 0;
        if (Rotation > 0.05f)
        {
            PivoSprite.transform.localPosition = new Vector3(0, 0, Mathf.Sin(Rotation) * (Atacando ? JumpMotion.y : JumpMotion.x));
        }
        else
        {
            PivoSprite.transform.localPosition = Vector3.zero;
        }
        float rot1 = Mathf.Atan2(newPosition.x - transform.position.x, newPosition.z - transform.position.z);
        // Getting within 0.05 planar units of the target stops the hop, which lets the still-time
        // counter in Update run again.
        if (DistanceFinalPosition > 0.05f)
        {
            Motion = new Vector2(Mathf.Sin(rot1), Mathf.Cos(rot1));
            movimentation = true;
            AplicarDano = true;
        }
        else
        {
            Motion = Vector2.zero;
            movimentation = false;

        }
    }
}
