/*
 * Drives a Rigidbody character: move pushes it on the ground plane and turns the "perso" child
 * toward the input. Jump, dash and bomb each set a flag that a coroutine restores after a
 * cooldown. Touching the "ground" layer ends air time, which jumping also needs.
 */
using UnityEngine;
using System.Collections;

public class phys_move : MonoBehaviour {

  Rigidbody rb;
  public GameObject prefab_doublon;
  public GameObject prefab_destroyFX;
  public GameObject prefab_bombe;

  public bool is_airtime;

  public float max_velocity = 2f;
  public float speed_multiplier = 0.5f;
  public float jump_force = 10f;
  public float jump_cooldown = 0.5f;
  public float dash_force = 10f;
  public float dash_time = 1f;
  public float dash_cooldown = 1f;
  public float turbo_speed = 1f;
  public float turbo_value = 1f;
  public float bomb_cooldown = 2f;

  float last_angle;

  bool can_jump = true;
  bool can_dash = true;
  bool dualstate;
  bool is_bomb = true;
  bool anim_sync = true;

  private GameObject clone;

  IEnumerator Cdash_wait;
  IEnumerator Cdash_cd;

  Transform perso_container;
  public Animator anim;
  int dual_id;

  void Start()
  {
    perso_container = transform.Find("perso");

    rb = GetComponent<Rigidbody>();
    Cdash_wait = dash_wait();
    Cdash_cd = dash_cd();
  }
  
  void Update () {
    sync_animator();
  }

  public void move(Vector2 inputs)
  {
    // turbo_value scales both the speed cap and the push; at 1 they equal max_velocity and
    // speed_multiplier.
    var max = max_velocity* turbo_value;
    var mult = speed_multiplier* turbo_value;

    if (rb.velocity.magnitude < max)
      rb.AddForce(new Vector3(inputs.x, 0, inputs.y) * mult, ForceMode.VelocityChange);

    orient_perso(inputs);

    // Horizontal speed is divided by 1.11 on every call, so 5 becomes about 4.5 and speed dies out
    // when input stops; vertical speed is untouched.
    Vector3 velo_correct = rb.velocity;
    velo_correct.x /= 1.11f;
    velo_correct.z /= 1.11f;
    rb.velocity = velo_correct;
  }

  public void do_jump()
  {
    if (can_jump && !is_airtime)
    {
      rb.AddForce(Vector3.up * jump_force, ForceMode.Impulse);
      anim.SetTrigger("jump_trigger");
      is_airtime = true;

      can_jump = false;
      StartCoroutine(jump_cd());
    }
  }

  public void do_dash(Vector2 inputs)
  {
    if (can_dash)
    {
      // Stopping the running coroutines lets the new dash restart both timers, so an older timer
      // cannot end it early.
      StopCoroutine(Cdash_cd);
      StopCoroutine(Cdash_wait);
      anim.SetTrigger("dash_trigger");
      rb.AddForce(new Vector3(inputs.x, 0, inputs.y) * dash_force, ForceMode.Impulse);
      // Gravity stays off until dash_wait, after dash_time, cuts the speed to a third and turns
      // gravity back on.
      rb.useGravity = false;
      StartCoroutine(Cdash_wait = dash_wait());

      can_dash = false;
      StartCoroutine(Cdash_cd = dash_cd());
    }
  }

  void OnCollisionEnter(Collision collision)
  {
    if (collision.collider.gameObject.layer == LayerMask.NameToLayer("ground"))
    {
      if (is_airtime) is_airtime = false;
    }
  }

  public void drop_bomb()
  {
    if (is_bomb)
    {
      StartCoroutine(sync_anim_wait(1.5f));
      anim.SetTrigger("bomb_trigger");
      Instantiate(prefab_bombe, transform.position, Quaternion.identity);
      is_bomb = false;
      StartCoroutine(bomb_cd());
    }
  }

  IEnumerator dash_wait()
  {
    yield return new WaitForSeconds(dash_time);
    
    rb.velocity = rb.velocity / 3.0f;
    rb.useGravity = true;
  }

  IEnumerator jump_cd()
  {
    yield return new WaitForSeconds(jump_cooldown);
    can_jump = true;
  }

  IEnumerator bomb_cd()
  {
    yield return new WaitForSeconds(bomb_cooldown);
    is_bomb = true;
  }

  IEnumerator dash_cd()
  {
    yield return new WaitForSeconds(dash_cooldown);
    can_dash = true;
  }

  IEnumerator sync_anim_wait(float wait_sync)
  {
    // Keeps anim_sync false for two seconds.
    anim_sync = false;
    yield return new WaitForSeconds(2);
    anim_sync = true;
  }

  public void make_dual()
  {
    if(!dualstate)
    {
      // A second call destroys the clone, and dual_switch swaps positions only while the clone
      // exists.
      clone = Instantiate(prefab_doublon, transform.position, Quaternion.identity);
      dualstate = true;
    }
    else
    {
      Destroy(clone);
      dualstate = false;
    }
  }

  public void dual_switch()
  {
    if (dualstate)
    {
      Vector3 p_actu = transform.position;
      Vector3 p_clone = clone.transform.position;

      transform.position = p_clone;
      clone.transform.position = p_actu;
    }
  }


  void orient_perso(Vector2 inputs)
  {
    // Atan2 gives degrees counter-clockwise from +x, and the sign flip makes that a yaw. Example:
    // input (0,1) gives 90 and a yaw of -90.
    float angle = Mathf.Atan2(inputs.y, inputs.x) / Mathf.PI * 180;
    perso_container.transform.localRotation = Quaternion.Euler(0, -angle, 0);

    // At speeds of 1 or below, the heading from the last faster movement is restored, so the body
    // keeps facing its last travel direction while idle.
    if(rb.velocity.magnitude>1)
    {
      last_angle = -angle;
    }
    else
    {
      perso_container.transform.localRotation = Quaternion.Euler(0, last_angle, 0);
    }

  }

  void sync_animator()
  {
    anim.SetFloat("velo", rb.velocity.magnitude);
    // While grounded and not held by sync_anim_wait, anim.speed is left as it is.
    if (!is_airtime && anim_sync)
    {
      return;
    }

    anim.speed = 1f;
  }
}
