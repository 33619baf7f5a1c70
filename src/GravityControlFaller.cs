using UnityEngine;


/// <summary>
/// Pulls the character controller down with a growing speed while it is not grounded
/// </summary>
public class GravityControlFaller : JabJect
{
    public float GravityModifier = 9.8f;

    float m_fallSpeed;

    CharacterController m_controller;

    protected void Start()
    {
        m_controller = GetComponent<CharacterController>();
    }

    private void FixedUpdate()
    {
        if (!m_controller.isGrounded)
        {
            // The speed grows linearly, so at GravityModifier 9.8 and a 0.02 step it gains 0.196
            // per step.
            m_fallSpeed += JabSingleton<JabTime>.Instance.FixedGameDeltaTime * GravityModifier;
        }
        else
        {
            // Landing resets the accumulated speed so the next fall starts from zero.
            m_fallSpeed = 0;
        }

        m_controller.Move(Vector3.down * m_fallSpeed);

    }

}
