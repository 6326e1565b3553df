using UnityEngine;
using UnityEngine.UI;

public class TextTyper : MonoBehaviour {
    public float Delay = 0.03f;
    string Message = "";
    float Elapsed;

    // Types the message into this object's Text one letter every Delay seconds, replacing the old one.
    public void Messenger(string message)
    {
        Message = message;
        Elapsed = 0;
        GetComponent<Text>().text = "";
    }

	// Update is called once per frame
	void Update () {
        Elapsed += Time.deltaTime;
        int letters = (int)(Elapsed / Delay);
        if (letters > Message.Length)
        {
            letters = Message.Length;
        }
        GetComponent<Text>().text = Message.Substring(0, letters);
    }
}
