/*
 * Each frame, reads axis and button input, flips both axes, and forwards them to
 * phys_move_inverted to move, jump, dash and handle the dual skill.
 */
using UnityEngine;

public class spark_controller_inverted : MonoBehaviour
{
    phys_move_inverted mover;
    public Vector2 inputs;
    public bool own_dash;
    public bool own_dual;
    public bool own_ribbon;
    public bool own_turbo;
    public int skill_id;

    void Start()
    {
        // Update calls mover every frame, so a phys_move_inverted component must be on the same
        // object.
        mover = GetComponent<phys_move_inverted>();
    }

    void Update()
    {
        get_inputs();
        mover.move(inputs);

    }

    void get_inputs()
    {
        float yInp = Input.GetAxis("Vertical");
        float xInp = Input.GetAxis("Horizontal");

        // Both axes are negated, so pushing right and up gives inputs of (-1, -1).
        inputs = new Vector2(-xInp, -yInp);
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
        // Skill_id 0 is the only value that enables both dual actions; any other value ignores
        // those buttons.
        if (skill_id == 0)
        {
            if (Input.GetKeyDown("joystick button 2") || Input.GetKeyDown(KeyCode.O))
                mover.make_dual();
        }
        if (Input.GetKeyDown("joystick button 5") || Input.GetKeyDown(KeyCode.P))
        {
            if (skill_id == 0)
            {
                Debug.Log("SWITCH DUAL BACK");
                mover.dual_switch();
            }
        }

    }

}
