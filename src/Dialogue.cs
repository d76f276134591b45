/*
 * Types text into a TextMeshPro display one character at a time, typingSpeed seconds apart.
 * StartDialogue types sentences[0] and shows ContinueButton after two seconds. NextScene clears
 * the display and types the next sentence, or only clears it after the last one. Update shows the
 * button once the display matches the current sentence exactly. Once y, counted by ClickCount,
 * equals TimesToClick, Update tells CutSceneScript1 once that the player may move. Each GetVoice
 * method types a single line and clears the display three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Dialogue : MonoBehaviour
{
    public TextMeshProUGUI textDisplay;
    public string[] sentences;
    public string voiceCoin;
    public string voice1;
    public string voiceMustKill;
    public string voiceWTH;
    public string voiceMustMaybeIShouldTurnBack;
    public int i;
    public float typingSpeed;
    public int TimesToClick;
    public int y;
    public GameObject ContinueButton;
    public GameObject CutSceneScript;
    /// <summary>
    /// Guards the Update check so PlayerCanMove is called only the first time the click count
    /// reaches TimesToClick.
    /// </summary>
    public bool CanEnd = true;
    
    public void StartDialogue()
    {
        i = 0;
        StartCoroutine(Type());
        Invoke("GetButton", 2f);
    }

    public void Update()
    {
        // Requires the display to hold the whole sentence, so the button waits until the Type
        // coroutine has appended the last character.
        if (textDisplay.text == sentences[i]) {
            ContinueButton.SetActive(true);
        }

        if (y == TimesToClick && CanEnd)
        {
            CutSceneScript.GetComponent<CutSceneScript1>().PlayerCanMove();
            CanEnd = false;
        }
    }

    IEnumerator Type() {
        foreach (char c in sentences[i].ToCharArray())
        {
            textDisplay.text += c;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    public void NextScene() 
    {

        if (i<sentences.Length-1)
        {
            i++;
            // Clearing first matters because Type appends characters to the existing text rather
            // than replacing it.
            textDisplay.text = "";
            StartCoroutine(Type());
            ContinueButton.SetActive(false);
        }
        else
        {
            textDisplay.text = "";
            ContinueButton.SetActive(false);
        }

    }

    public void ClickCount() {
        // Counted against TimesToClick in Update; PlayerCanMove is called when the two are equal.
        y++;
    }

    IEnumerator Voice1T() {
        foreach (char c in voice1.ToCharArray())
        {
            textDisplay.text += c;
            yield return new WaitForSeconds(typingSpeed);
        }
    }
    IEnumerator VoiceCoin() {
        foreach (char c in voiceCoin.ToCharArray())
        {
            textDisplay.text += c;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    IEnumerator VoiceMustKill() {
        foreach (char c in voiceMustKill.ToCharArray())
        {
            textDisplay.text += c;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    IEnumerator VoiceMustMaybeIShouldTurnBack() {
        foreach (char c in voiceMustMaybeIShouldTurnBack.ToCharArray())
        {
            textDisplay.text += c;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

        IEnumerator VoiceWTH() {
        foreach (char c in voiceWTH.ToCharArray())
        {
            textDisplay.text += c;
            yield return new WaitForSeconds(typingSpeed);
        }
    }



    public void ResetText() {
        textDisplay.text = "";
    }


    public void GetVoice1() {
        StartCoroutine(Voice1T());
        // The clear runs three seconds after typing starts, whatever the line's length.
        Invoke("ResetText", 3f);
    }

        public void GetButton() {
        ContinueButton.SetActive(true);
    }

    public void GetVoiceCoin() {
        StartCoroutine(VoiceCoin());
        Invoke("ResetText", 3f);
    }

    public void GetVoiceMustKill() {
        StartCoroutine(VoiceMustKill());
        Invoke("ResetText", 3f);
    }

    public void GetVoiceMustMaybeIShouldTurnBack() {
        StartCoroutine(VoiceMustMaybeIShouldTurnBack());
        Invoke("ResetText", 3f);
    }

    public void GetVoiceWTH() {
        StartCoroutine(VoiceWTH());
        Invoke("ResetText", 3f);
    }

}
