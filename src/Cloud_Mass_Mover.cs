using UnityEngine;

public class Cloud_Mass_Mover : GameObj_Base
{
    public Transform[] m_Clouds;
    public Vector3 f_move_speed = Vector3.right;

    // verify clouds directions:
    private bool b_FromLeft_To_Right;

    // player screen bounds with boarders:
    private float f_X_left;
    private float f_X_right;

    // init resolutions:
    public override void Init()
    {
        base.Init();

        m_enabled = true;
        // Direction is fixed at Init; changing the speed sign later does not swap which edge
        // wraps.
        b_FromLeft_To_Right = f_move_speed.x > 0f;
    }

    // init boarders at start:
    public override void Init_AtStart()
    {
        // Player Aircraft field range to calculate boarders:
        f_X_left = Aircrafts_manager.insta.m_Aircrafts[0]._Player_Aircraft.rect_Screen_range.x * 1.5f;
        f_X_right = Aircrafts_manager.insta.m_Aircrafts[0]._Player_Aircraft.rect_Screen_range.width * 1.5f;
    }

    // clouds moving:
    void LateUpdate()
    {
        if (m_enabled)
        {
            for (int i = 0; i < m_Clouds.Length; i++)
            {
                // move to direction:
                m_Clouds[i].position += f_move_speed * Time.deltaTime;

                // Check boarders from left to right:
                if (b_FromLeft_To_Right)
                {
                    if (m_Clouds[i].position.x >= f_X_right)
                    {
                        // Keeps y and z and only jumps x back to the far edge, so the cloud layout
                        // loops.
                        m_Clouds[i].position = new Vector3(f_X_left, m_Clouds[i].position.y, m_Clouds[i].position.z);
                    }
                }

                // Check boarders from right to left:
                if (!b_FromLeft_To_Right)
                {
                    if (m_Clouds[i].position.x <= f_X_left)
                    {
                        m_Clouds[i].position = new Vector3(f_X_right, m_Clouds[i].position.y, m_Clouds[i].position.z);
                    }
                }
            }
        }
    }
}
