/*
 * Runs a dialogue that the player starts by pressing Space inside the trigger. Lines are typed one
 * character at a time. After each line finishes, AutoNextLine waits timeBetweenLines and advances
 * unless Space advanced first, and after the last line the panel closes. isTyping blocks advancing
 * mid-line and blocks a second typer, while dialogueStarted decides whether Space starts or
 * advances. Leaving the trigger ends the dialogue at once.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using System.Reflection.Emit;

public class FreeDialogueManager : MonoBehaviour
{
    public Animator anim;
    public GameObject dialoguePanel;
    public TMP_Text dialogueText;
    public string[] dialogueLines;
    /// <summary>
    /// Seconds per character; for example, a 50-character line takes at least 50 × 0.04 = 2 seconds
    /// to type.
    /// </summary>
    public float typingSpeed = 0.04f;
    /// <summary>
    /// Pause in seconds after a line is fully typed before it advances on its own.
    /// </summary>
    public float timeBetweenLines = 2f;

    private int currentLineIndex;
    private bool isTyping;
    private bool dialogueStarted;
    private bool playerInTrigger;

    void Start()
    {
        dialoguePanel.SetActive(false);
    }

    void Update()
    {
        if (playerInTrigger && Input.GetKeyDown(KeyCode.Space))
        {
            Debug.Log("Attempting to start dialogue...");

            if (!dialogueStarted)
            {
                StartDialogue();
            }
            else
            {
                NextLine();
            }
        }
    }

    public void StartDialogue()
    {
        // Returns before dialogueStarted is set, so with an empty array every Space press logs
        // this error again.
        if (dialogueLines.Length == 0)
        {
            Debug.LogError("Dialogue lines are empty. Please fill the dialogue lines.");
            return;
        }

        dialogueStarted = true;
        currentLineIndex = 0;
        dialoguePanel.SetActive(true);
        ShowPanel();
        StartCoroutine(TypeLine());
    }

    public void NextLine()
    {
        // Space while a line is still typing is ignored; there is no jump to the full line.
        if (!isTyping)
        {
            // Drops the pending auto-advance, so it can't skip the line that follows.
            StopAllCoroutines();
            // Example: with 3 lines, indices 0 and 1 advance, and at index 2 the dialogue ends.
            if (currentLineIndex < dialogueLines.Length - 1)
            {
                currentLineIndex++;
                StartCoroutine(TypeLine());
            }
            else
            {
                EndDialogue();
            }
        }
    }

    private IEnumerator TypeLine()
    {
        // Keeps a second TypeLine from writing into the same text while one is running.
        if (isTyping) yield break;

        isTyping = true;
        dialogueText.text = "";

        if (currentLineIndex >= dialogueLines.Length)
        {
            Debug.LogError("Current line index is out of bounds. Ending dialogue.");
            EndDialogue();
            yield break;
        }

        foreach (char letter in dialogueLines[currentLineIndex].ToCharArray())
        {
            dialogueText.text += letter;
            yield return new WaitForSeconds(typingSpeed);
        }

        isTyping = false;
        // Auto-advance is scheduled only once a line is complete.
        StartCoroutine(AutoNextLine());
    }

    private IEnumerator AutoNextLine()
    {
        yield return new WaitForSeconds(timeBetweenLines);
        // Skips advancing if a new line is already being typed when the pause ends.
        if (!isTyping)
        {
            NextLine();
        }
    }

    private void EndDialogue()
    {
        dialoguePanel.SetActive(false);
        UnShowPanel();
        // Clearing this makes the next Space press start again from the first line.
        dialogueStarted = false;
    }
    public void ShowPanel()
    {
        anim.SetBool("isOn", true);
    }
    public void UnShowPanel()
    {
        anim.SetBool("isOn", false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Debug.Log("Player entered dialogue zone.");
            playerInTrigger = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Debug.Log("Player exited dialogue zone.");
            playerInTrigger = false;
            // Leaving the zone closes the dialogue and stops its typing and auto-advance.
            if (dialogueStarted)
            {
                StopAllCoroutines();
                isTyping = false;
                EndDialogue();
            }
        }
    }
}
