/*
 * Reads keyboard and gamepad input each frame, calls the phys_move on the same object, and then
 * moves it by the stick axes. Jump and dash are always mapped. The O key or button 2 runs the
 * owned skill chosen by skill_id, and P or button 5 runs that skill's second action.
 */
using UnityEngine;

public class spark_controller : MonoBehaviour {

  phys_move mover;
  public Vector2 inputs;
  
  #region skill_flags
  public bool own_dash;
  public bool own_dual;
  public bool own_ribbon;
  public bool own_turbo;
  public bool own_bomb;
  #endregion

  public int skill_id;
  
  // Use this for initialization
  void Start () {
    mover = GetComponent<phys_move>();
  }
  
  // Update is called once per frame
  void Update () {
    get_inputs();

    mover.move(inputs);
  }

  void get_inputs()
  {
    float yInp = Input.GetAxis("Vertical");
    float xInp = Input.GetAxis("Horizontal");
    
    inputs = new Vector2(xInp, yInp);
    
    if(Input.GetKeyDown("joystick button 3"))
    {
      
    }

    if (Input.GetKeyDown("joystick button 0") || Input.GetKeyDown("space"))
    {
      mover.do_jump();
    }

    if (Input.GetKeyDown("joystick button 1") || Input.GetKeyDown(KeyCode.J))
    {
      if (own_dash)
      {
        mover.do_dash(inputs);
      }
    }

    // With both dual and bomb owned, one press toggles the clone and also drops a bomb.
    if(skill_id == 0)
    {
      if(own_dual)
      {
        if (Input.GetKeyDown("joystick button 2") || Input.GetKeyDown(KeyCode.O))
        {
          mover.make_dual();
        }
      }
    
      if(own_bomb)
      {
        if (Input.GetKeyDown("joystick button 2") || Input.GetKeyDown(KeyCode.O))
        {
          mover.drop_bomb();
        }
      }
    }

    if (skill_id == 1 && own_ribbon)
    {
      // The held state is sent on every frame, which groundline needs to start and stop its
      // ribbon.
      if (Input.GetKey("joystick button 2") || Input.GetKey(KeyCode.O))
      {
        GetComponent<groundline>().ribon_input(true);
      }
      else
      {
        GetComponent<groundline>().ribon_input(false);
      }
    }

    if (skill_id == 2 && own_turbo)
    {
      if (Input.GetKey("joystick button 2") || Input.GetKey(KeyCode.O))
      {
        Debug.Log("TURBO");
        mover.turbo_value = mover.turbo_speed;
      }
      else
      {
        // turbo_value returns to 1 on every frame the key is up, so turbo lasts only while the key
        // is held.
        mover.turbo_value = 1;
      }
    }

    if (Input.GetKeyDown("joystick button 5") || Input.GetKeyDown(KeyCode.P))
    {
      if (skill_id == 0 && own_dual)
      {
        Debug.Log("SWITCH DUAL");
        mover.dual_switch();
      }

      if (skill_id == 1 && own_ribbon)
      {
        Debug.Log("REMOVE RIBBON");
        GetComponent<groundline>().raycast_remove();
      }
    }
  }
}
