/*
 * Switches the referenced attack point object off and on through two public methods.
 */
using UnityEngine;

public class offPoint : MonoBehaviour
{   

    public GameObject attackPoint;
    public void OffAttackPoint()
    {
        attackPoint.SetActive(false);
    }

    public void OnAttackPoint()
    {
        attackPoint.SetActive(true);
    }
}
