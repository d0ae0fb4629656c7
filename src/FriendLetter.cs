/*
 * A header row that displays one initial above a group of entries; InitInfo sets its text and
 * relies on Awake having found the txtLetter child.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendLetter : MonoBehaviour
{
    private Text _txtLetter;

    void Awake()
    {
        _txtLetter = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtLetter");
    }

    public void InitInfo(string letter)
    {
        _txtLetter.text = letter;
        
    }
}
