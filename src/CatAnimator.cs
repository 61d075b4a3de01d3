/*
 * Maps cat actions onto Animator parameters. The properties read and write the Jump, Forward,
 * MoveSpeedMultiplier and ScratchCarpet parameters, and the methods fire one-shot triggers.
 * OnAnimationComplete hands movement back to the parent CatController.
 */
using UnityEngine;

public class CatAnimator : MonoBehaviour
{
    private Animator m_Animator;
    private CatController m_CatController; 

	// Use this for initialization
	void Awake ()
    {
        m_Animator = GetComponent<Animator>();
        // The Animator sits on a child of the cat, so the controller is looked up on the parent
        // transform. On a root object this throws.
        m_CatController = transform.parent.GetComponent<CatController>();
    }
	
    public bool Jump
    {
        get { return m_Animator.GetBool("Jump"); }
        set { m_Animator.SetBool("Jump", value); }
    }

    public float MoveForward
    {
        get { return m_Animator.GetFloat("Forward"); }
        set { m_Animator.SetFloat("Forward", value); }
    }

    public float MoveSpeedMultiplier
    {
        get { return m_Animator.GetFloat("MoveSpeedMultiplier"); }
        set { m_Animator.SetFloat("MoveSpeedMultiplier", value); }
    }

    public bool ScratchCarpet
    {
        get { return m_Animator.GetBool("ScratchCarpet"); }
        set { m_Animator.SetBool("ScratchCarpet", value); }
    }

    public void Bark()
    {
        m_Animator.SetTrigger("Bark");
    }

    public void HighFive()
    {
        m_Animator.SetTrigger("HighFive");
    }
    
    public void WithdrawCash()
    {
        m_Animator.SetTrigger("WithdrawCash");
    }

    /// <summary>
    /// Re-enables movement after an action animation by setting canMove on the controller found in
    /// Awake.
    /// </summary>
    public void OnAnimationComplete()
    {
        m_CatController.canMove = true;
    }

}
