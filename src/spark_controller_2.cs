/*
 * Works like spark_controller but has only the dash, dual and ribbon skills. The held ribbon state
 * goes to GroundLine2, while P or button 5 clears the ribbon through the groundline component.
 */
using UnityEngine;

public class spark_controller_2 : MonoBehaviour {

  phys_move mover;
  public Vector2 inputs;

  #region skill_flags
  public bool own_dash;
  public bool own_dual;
  public bool own_ribbon;
  #endregion

  public int skill_id;
  
  // Use this for initialization
  void Start () {
    mover = GetComponent<phys_move>();
  }
  
  // Update is called once per frame
  void Update () {
    // Inputs are read before move, so this frame's axes drive the movement.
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

    // Button 2 toggles the clone, and button 5 swaps places with it.
    if (skill_id == 0 && own_dual)
    {
      if (Input.GetKeyDown("joystick button 2") || Input.GetKeyDown(KeyCode.O))
      {
        mover.make_dual();
      }
    }

    if (skill_id == 1 && own_ribbon)
    {
      if (Input.GetKey("joystick button 2") || Input.GetKey(KeyCode.O))
      {
        GetComponent<GroundLine2>().ribon_input(true);
      }
      else
      {
        GetComponent<GroundLine2>().ribon_input(false);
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
