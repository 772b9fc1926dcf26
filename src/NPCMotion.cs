using UnityEngine;
/// <summary>
/// Moves a villager VelocidadeAtual units a second along Motion, on the XZ plane, where Motion.x
/// maps to world X and Motion.y to world Z. While DelayMotion is positive the last direction is
/// kept, otherwise the villager stands still.
/// </summary>
public class NPCMotion : MonoBehaviour
{
    public float distanceCheck = 0.25f;
    public float Velocidade;
    private float VelocidadeAtual;
    [HideInInspector]
    public Vector2 Motion;//simple control point direction
    public bool atacando;
    public GameObject DebugMotion;
    public bool Drift;
    public GameObject fugindo;
    public bool FugirPlayer;
    public float DelayMotion;
    public Vector2 PivoCenter;
    void Start()
    {
        // Child marker placed at the current Motion offset, half a unit up, so the chosen
        // direction can be seen in the scene.
        DebugMotion = new GameObject("position motion");
        DebugMotion.transform.parent = transform;
        VelocidadeAtual = Velocidade;
    }
    void AplicMotionDirection()
    {
        //caso dê hit no player, o personagem começa a correr do player
        if (fugindo)
        {
            //sistema para não parar de fugir
            if (Vector3.Distance(transform.position, fugindo.transform.position) < 3f)
            {
                // Refilled every frame while the threat is within 3 units, so fleeing only ends
                // one second after the villager gets clear.
                DelayMotion = 1f;
            }
            //determina a direção inversa do player
            float rot1 = Mathf.Atan2(transform.position.x -
                 fugindo.transform.position.x, transform.position.z - fugindo.transform.position.z);
            // Atan2(dx, dz) then Sin/Cos gives a unit vector pointing away from the threat: a
            // threat at (0,0,-2) from the villager gives (0,1), moving toward +Z.
            Motion = new Vector2(Mathf.Sin(rot1), Mathf.Cos(rot1));
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The threat is found and the flee direction taken before the delay block, which clears
        // fugindo; FindEnemy picks the threat up again next frame.
        if (FugirPlayer && fugindo == null)
        {
            FindEnemy();
        }
        AplicMotionDirection();
        //delay motion
        if (DelayMotion > 0)
        {
            //caso tenha fugido, é acrecentado tempo para continuar fugindo
            fugindo = null;
            // Counts down in seconds, so a refill of 1 means one more second of fleeing.
            DelayMotion -= Time.deltaTime * 1;
            Motion = new Vector2(Mathf.Clamp(Motion.x, -1, 1), Mathf.Clamp(Motion.y, -1, 1));
        }
        else
        {
            // Keeps the counter from staying negative, so the next refill starts from a clean
            // zero.
            DelayMotion = 0;
            Motion = Vector2.zero;
        }
        MotionPlayer();

    }
    /// <summary>
    /// Picks the first CharacterController within radius 3 whose atacando flag is set. The loop
    /// stops at the first match.
    /// </summary>
    void FindEnemy()//Apenas NPCs
    {
        bool Ok = false;
        // The cast is run again on every pass of the condition and again in the body. The hit
        // order is taken to be the same between calls.
        for (int i = 0; i < Physics.SphereCastAll(transform.position, 3, Vector3.up).Length && Ok == false; i++)
        {
            GameObject X = Physics.SphereCastAll(transform.position, 3, Vector3.up)[i].transform.gameObject;
            if (X.GetComponent<CharacterController>() && X.GetComponent<CharacterController>().atacando)
            {//caso Monstro esteja atacando
                fugindo = X;
                Ok = true;
            }
        }
    }
    public void MotionPlayer()
    {
        //zera motion caso seja muito pequeno
        if (Mathf.Abs(Motion.x) + Mathf.Abs(Motion.y) < 0.25f)
        {
            Motion = Vector2.zero;
        }
        // While attacking, VelocidadeAtual is left as it is. Otherwise it eases back toward
        // Velocidade.
        if (atacando == false)
            VelocidadeAtual = Mathf.Lerp(VelocidadeAtual, Velocidade, Time.deltaTime * 1.5f);

        DebugMotion.transform.localPosition = new Vector3(Motion.x, 0.5f, Motion.y);
        if (GetComponent<CharacterAnimation>())
        {
            if (atacando == false)
            {
                //inverter para esquerda
                if (Motion.x < -0.1f)
                {
                    GetComponent<CharacterAnimation>().InversionDirection = true;
                }//caso Pra direita
                else if (Motion.x > 0.1f)
                {
                    GetComponent<CharacterAnimation>().InversionDirection = false;
                }
            }
            //ação motion
            //estatico
            GetComponent<CharacterAnimation>().statusAnimation = Mathf.Abs(Motion.x) + Mathf.Abs(Motion.y) > 0.25f ? 1 : 0;
            // Uses the same sum-of-axes measure as the 0.25 dead zone, so the walk animation
            // switches on exactly where movement starts.
            GetComponent<CharacterAnimation>().speed = Mathf.Abs(Motion.x) + Mathf.Abs(Motion.y);
        }
        checkMotion();
        // With Drift, physics velocity at 5 or above carries the body on only while no ground lies
        // under the projected spot. Below 5 the velocity is cut to zero.
        if (Drift)
        {
            if (GetComponent<Rigidbody>().velocity.magnitude < 5)
            {
                if (Physics.Raycast(transform.position + GetComponent<Rigidbody>().velocity * 0.05f + GetComponent<SphereCollider>().center, -Vector3.up, 10))
                {

                }
                // Runs whatever the raycast above returns.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            else
            {
                if (Physics.Raycast(transform.position + GetComponent<Rigidbody>().velocity * 0.05f + GetComponent<SphereCollider>().center, -Vector3.up, 10) == false)
                {
                    transform.localPosition += GetComponent<Rigidbody>().velocity * 0.05f;
                }

            }
        }
        else
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
    /// <summary>
    /// Moves each axis on its own. An axis moves only if there is ground within 10 units below the
    /// probe point, and no blocking collider lies within distanceCheck that way. Only colliders
    /// that carry a Resource block.
    /// </summary>
    void checkMotion()
    {
        bool xx = false;
        bool xz = false;
        RaycastHit hit;
        if (Physics.Raycast(new Ray(transform.position + new Vector3(Motion.x, 0, 0) * (distanceCheck) + new Vector3(PivoCenter.x, 0, PivoCenter.y) + GetComponent<SphereCollider>().center, -Vector3.up), out hit, 10))
        {//ActionColison
            // -Vector3.left is +X, scaled by Motion.x, so the probe points the way the villager is
            // heading on X.
            if (Physics.Raycast(new Ray(transform.position + GetComponent<SphereCollider>().center, -Vector3.left * Motion.x), out hit, distanceCheck))
            {
                if (hit.transform.GetComponent<Resource>() == false)
                {
                    xx = true;
                }
            }
            else
            {
                xx = true;
            }
        }
        else
        {
            // No ground ahead: stop the physics body as well as the step.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        if (Physics.Raycast(new Ray(transform.position + new Vector3(0, 0, Motion.y) * (distanceCheck) + new Vector3(PivoCenter.x, 0, PivoCenter.y) + GetComponent<SphereCollider>().center, -Vector3.up), out hit, 10))
        {//ActionColison
            if (Physics.Raycast(new Ray(transform.position + GetComponent<SphereCollider>().center, (Vector3.forward * Motion.y)), out hit, distanceCheck))
            {
                if (hit.transform.GetComponent<Resource>() == false)
                {
                    xz = true;
                }
            }
            else
            {
                xz = true;
            }
        }
        else
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        // Step size is VelocidadeAtual per second, scaled by deltaTime, so speed does not depend on
        // frame rate.
        transform.position += new Vector3(xx == false ? 0 : Motion.x * (VelocidadeAtual), 0, xz == false ? 0 : Motion.y * (VelocidadeAtual)) * Time.deltaTime;
    }

}
