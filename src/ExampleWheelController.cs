/*
 * Spins a Rigidbody about its local X axis with the Up and Down arrows, and passes the spin rate
 * to a material's _MotionAmount property.
 */
using UnityEngine;

public class ExampleWheelController: MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;
  
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        // Because of the else-if, Up wins when both keys are held.
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0, 0), ForceMode.Acceleration);
        
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0, 0), ForceMode.Acceleration);

        // For example, angularVelocity.x of -10 gives 0.1. Any spin faster than 25 rad/s in either
        // direction is clamped to ±0.25 on the next line.
        float motionAmount = -m_Rigidbody.angularVelocity.x / 100f;
        
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
    }
    
    static class Uniforms
    {
        /// <summary>
        /// The property ID is looked up once and reused every frame instead of passing the string.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
