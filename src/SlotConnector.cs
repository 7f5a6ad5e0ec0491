/*
 * Links a slot to its grid neighbours at Start by name, reading the last two characters as row and
 * column digits. For Slot23 it looks up Slot22, Slot24, Slot13 and Slot33. A link is set only when
 * an object with that name is found, so existing links are otherwise kept.
 */
using UnityEngine;

public class SlotConnector : MonoBehaviour {
    public void Start() {
        SlotScript ss = GetComponent<SlotScript>();
        string prefix = name.Substring(0, name.Length - 2);
        // The name must end in two digits, or int.Parse throws.
        int id = int.Parse(name.Substring(name.Length - 2));
        int row = id / 10;
        int col = id % 10;
        int leftID = col - 1;
        if(leftID >= 0) {
            string left = prefix + row + ""  + leftID;
            GameObject l = GameObject.Find(left);
            if(l)
                ss.connectingSlotLeft = l.GetComponent<SlotScript>();
        }
        int rightID = col + 1;
        if(rightID < 10) {
            string right = prefix + row + ""  + rightID;
            GameObject r = GameObject.Find(right);
            if(r)
                ss.connectingSlotRight = r.GetComponent<SlotScript>();
        }
        int upID = row - 1;
        if(row >= 0) {
            string up = prefix + upID + ""  + col;
            GameObject u = GameObject.Find(up);
            if(u) 
                ss.connectingSlotUp = u.GetComponent<SlotScript>();
        }
        int downID = row + 1;
        if(row < 10) {
            string down = prefix + downID + ""  + col;
            GameObject d = GameObject.Find(down);
            if(d) 
                ss.connectingSlotDown = d.GetComponent<SlotScript>();
        }
    }
}
