/*
 * Lets the player hide in objects tagged Hide. Inside such a trigger, E toggles hiding. Each
 * toggle sets IsVis on every EnemyChase found at start to the opposite of isHiding and fades the
 * hiding spot to half alpha, or back to full. Leaving the spot while hidden ends hiding and
 * restores full opacity.
 */
using System.Collections.Generic;
using UnityEngine;

public class HideManager : MonoBehaviour
{
    private List<EnemyChase> enemies;
    private bool canHide = false;
    private bool isHiding = false;
    private SpriteRenderer hideSpriteRenderer;

    private void Start()
    {
        // Captured once at start, so enemies created later are not affected by hiding.
        enemies = new List<EnemyChase>(FindObjectsOfType<EnemyChase>());
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Hide"))
        {
            canHide = true;
            // Remembers the spot just entered; entering a second spot replaces the first.
            hideSpriteRenderer = other.GetComponent<SpriteRenderer>();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Hide"))
        {
            canHide = false;
            // Leaving while hidden toggles back, so enemies get IsVis true again before the spot
            // is forgotten.
            if (isHiding)
            {
                ToggleHide();
            }
            ResetHideSpriteTransparency();
        }
    }

    private void Update()
    {
        if (canHide && Input.GetKeyDown(KeyCode.E))
        {
            ToggleHide();
        }
    }

    private void ToggleHide()
    {
        isHiding = !isHiding;
        foreach (EnemyChase enemy in enemies)
        {
            enemy.IsVis = !isHiding;
        }

        // Without a remembered sprite, hiding still changes enemy visibility but no alpha.
        if (hideSpriteRenderer != null)
        {
            if (isHiding)
            {
                SetHideSpriteTransparency(0.5f); 
            }
            else
            {
                ResetHideSpriteTransparency(); 
            }
        }
    }

    private void SetHideSpriteTransparency(float alpha)
    {
        if (hideSpriteRenderer != null)
        {
            Color color = hideSpriteRenderer.color;
            color.a = alpha; 
            hideSpriteRenderer.color = color;
        }
    }


    private void ResetHideSpriteTransparency()
    {
        if (hideSpriteRenderer != null)
        {
            Color color = hideSpriteRenderer.color;
            color.a = 1f; 
            hideSpriteRenderer.color = color;
        }
    }
}
