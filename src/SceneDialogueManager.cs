/*
 * Types dialogue lines into a text box one character at a time and leaves the advancing to outside
 * callers. StartDialogue opens the panel and types the first line. Each NextLine call after a line
 * has finished types the next line, or closes the panel after the last one, and calls made while a
 * line is typing are ignored. ShowPanel and UnShowpanel drive only the animator's isOn flag,
 * separate from the panel's active state.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class SceneDialogueManager : MonoBehaviour
{
    public Animator anim;
    public GameObject dialoguePanel;
    public TMP_Text dialogueText;
    public string[] dialogueLines;
    public float typingSpeed = 0.04f;

    private int currentLineIndex;
    private bool isTyping;

    void Start()
    {
        dialoguePanel.SetActive(false);
    }
    public void StartDialogue()
    {
        if (dialogueLines.Length == 0)
        {
            Debug.LogError("Dialogue lines are empty. Please fill the dialogue lines.");
            return;
        }

        dialoguePanel.SetActive(true);
        currentLineIndex = 0;
        StartCoroutine(TypeLine());
    }

    public void NextLine()
    {
        if (!isTyping)
        {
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
        isTyping = true;
        dialogueText.text = "";

        // Only reached if the index passes the end; NextLine's bound keeps it in range.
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
    }

    private void EndDialogue()
    {
        dialoguePanel.SetActive(false);
    }
    public void ShowPanel()
    {
        anim.SetBool("isOn", true);
    }
    public void UnShowpanel()
    {
        anim.SetBool("isOn", false);

    }
}
