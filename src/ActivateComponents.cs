using UnityEngine;

public class ActivateComponents : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject CreditSpace;
    public GameObject CreditBackground;
    public Animator animator;

    /// <summary>
    /// Credits start hidden. CreditSpace must carry an Animator, or enabling it on Space throws.
    /// </summary>
    void Start()
    {
        CreditSpace.SetActive(false);
        CreditBackground.SetActive(false);
        animator = CreditSpace.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Repeated presses re-enable the same objects.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            CreditSpace.SetActive(true);
            CreditBackground.SetActive(true);
            animator.enabled = true;
        }
    }





}
