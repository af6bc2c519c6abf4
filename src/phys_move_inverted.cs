using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class phys_move_inverted : MonoBehaviour
{
    private Rigidbody rb;
    public GameObject prefab_doublon;
    public GameObject prefab_destroyFX;
    public bool is_airtime = false;
    private GameObject original;

    private IEnumerator Cdash_wait;
    private IEnumerator Cdash_cd;
    private Transform perso_container;

    //exposed variables
    public Animator anim;
    public float max_velocity = 2f;
    public float speed_multiplier = 0.5f;
    public float jump_force = 10f;
    public float jump_cooldown = 0.5f;
    public float dash_force = 10f;
    public float dash_time = 1f;
    public float dash_cooldown = 1f;
    public float turbo_speed = 1f;
    public float turbo_value = 1f;


    //jump cd
    private bool can_jump = true;

    //dash cd
    private bool can_dash = true;

    //dual_shit
    private bool dualstate = true;
    private int dual_id = 1;

    void Start()
    {
        // Needs an object tagged "Player", or the calls on original throw.
        original = GameObject.FindGameObjectWithTag("Player");
        // Needs a child named "perso", which orient_perso rotates.
        perso_container = transform.Find("perso");
        rb = GetComponent<Rigidbody>();
        Cdash_wait = dash_wait();
        Cdash_cd = dash_cd();
    }

    void Update()
    {
        // A constant upward acceleration of 9 pushes the mirrored ball up, against normal gravity.
        rb.AddForce(Vector3.up*9f,ForceMode.Acceleration);
        sync_animator();
    }

    // fonction pour gérer le mouvements de la boule
    public void move(Vector2 inputs)
    {
        //modification de la vitesse max du boost
        float velocitymax = max_velocity*turbo_value;
        // Turbo scales both the speed cap and the push per call: cap 2 and push 0.5 at turbo 1
        // become 4 and 1 at turbo 2.
        float multiplier = speed_multiplier*turbo_value;
        //si (la vitesse est inférieur au max)
        if (rb.velocity.magnitude < velocitymax)
        {
            //ajoute une force sur la boule
            rb.AddForce(new Vector3(inputs.x, 0, inputs.y) * multiplier, ForceMode.VelocityChange);
        }
        //reoriente le personnage en fonction de l'input
        orient_perso(inputs);
    }
    //fonction pour gérer le saut
    public void do_jump()
    {
        //si (la variable du cooldown est true et si la boule n'est pas dans les airs)
        if (can_jump && !is_airtime)
        {
            //applique une force sur la boule
            rb.AddForce(Vector3.down * jump_force, ForceMode.Impulse);
             //déclenche l'animation du saut
            anim.SetTrigger("jump_trigger");
            //passe le bool airtime en true
            is_airtime = true;
            //passe le bool cooldown en false
            can_jump = false;
            //démarre la coroutine pour le cd du saut
            StartCoroutine(jump_cd());
        }
    }
    
    //fonction pour gérer le dash
    public void do_dash(Vector2 inputs)
    {
        //si (le cooldown du dash est true)
        if (can_dash)
        {
            //stop les coroutine du dash si il sont en cours d'exécution
            StopCoroutine(Cdash_cd);
            StopCoroutine(Cdash_wait);
            //applique une force sur la boule en fonction des inputs
            rb.AddForce(new Vector3(inputs.x, 0, inputs.y) * dash_force, ForceMode.Impulse);
            // Gravity is off during the dash so the impulse stays level; dash_wait turns it back
            // on after dash_time.
            rb.useGravity = false;
            //démarre la coroutine pour déterminer la durée du dash
            StartCoroutine(Cdash_wait = dash_wait());
            //passe le bool du cooldown en false
            can_dash = false;
            //démarre la coroutine pour le cd du dash
            StartCoroutine(Cdash_cd = dash_cd());
        }
    }
    //fonction pour déterminer si la balle est en l'air
    private void OnCollisionEnter(Collision collision)
    {
        // Airtime is cleared only by touching the layer named "ground".
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("ground") && is_airtime)
        {
            is_airtime = false;
        }
    }

    //coroutine pour déterminer la durée du dash
    private IEnumerator dash_wait()
    {
        yield return new WaitForSeconds(dash_time);
        // Ends the dash by keeping a third of the speed, e.g. 9 becomes 3.
        rb.velocity /= 3;
        rb.useGravity = true;
    }

    //coroutine pour le cd du saut
    private IEnumerator jump_cd()
    {
        yield return new WaitForSeconds(jump_cooldown);
        can_jump = true;
    }

    //coroutine pour le cd du dash
    private IEnumerator dash_cd()
    {
        yield return new WaitForSeconds(dash_cooldown);
        can_dash = true;
    }

    public void make_dual()
    {
        //redonne le control du gizmo à la boule originelle
        original.GetComponent<spark_controller>().enabled = true;
        original.GetComponent<phys_move>().make_dual();
    }
    public void dual_switch()
    {
        //redonne le control du gizmo à la boule originelle
        original.GetComponent<spark_controller>().enabled = true;
        // This ball gives up control as the original takes it back.
        GetComponent<spark_controller_inverted>().enabled = false;
    }

    /// <summary>
    /// Atan2 gives the stick angle in degrees, negated for Unity's Y rotation: input (0,1) gives
    /// 90, so rotation is -90. Zero input gives angle 0.
    /// </summary>
    private void orient_perso(Vector2 inputs)
    {
        //calcul de l'angle de la direction du joystick
        float angle = Mathf.Atan2(inputs.y, inputs.x)/ Mathf.PI * 180;
        //modification de la rotation de la sprite en fonction du calcul
        perso_container.transform.localRotation = Quaternion.Euler(0, -angle, 0);
    }

    private void sync_animator()
    {
        if(!is_airtime)
        {
            // On the ground the animation rate follows ball speed, so a still ball freezes the
            // animation.
            anim.speed = rb.velocity.magnitude;
        }
        else
        {
            anim.speed = 1;
        }
    }
}
