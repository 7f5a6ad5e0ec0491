/*
 * Keeps a stack of menu names whose GameObjects are parented under this object, with only the top
 * one active. pushMenu deactivates the current top child, finds the named object anywhere in the
 * scene, reparents it here and records its name. popMenu destroys the top child and drops its
 * name. setMenu empties the stack before pushing one menu. Lookups use transform.FindChild by
 * name, so each stored name must match a direct child.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour
{

  public static string ERR_STACK_EMPTY = "ERR_STACK_EMPTY";
  public static string ERR_MENU_FIND = "ERR_MENU_FIND";
  public static string ERR_MENU_CREATE = "ERR_MENU_CREATE";

  public LayerMask uiLayer;

  public bool isShowing = true;

  /// <summary>
  /// Menu names with the top at the end; currentMenu returns ERR_STACK_EMPTY when the list is
  /// empty.
  /// </summary>
  private ArrayList menuStack = new ArrayList();

  // Use this for initialization
  void Start () {

  }
	
  // Update is called once per frame
  void Update () {
    if (!isShowing)
      return;
  }

  private void setMenu(string menuName)
  {
    while (menuStack.Count > 0)
      popMenu();

    pushMenu(menuName);
  }

  private void pushMenu(string menuName)
  {
    Transform t;

    if (menuStack.Count > 0)
    {
      t = transform.FindChild((string)menuStack[menuStack.Count - 1]);
      if (t)
        t.gameObject.SetActive(false);
      else
        Debug.LogWarning(ERR_MENU_FIND + " - " + menuName);
    }

    GameObject go = GameObject.Find(menuName);

    if (go)
    {
      go.transform.parent = transform;
      // The name is recorded only when the object was found, so a failed push leaves the stack
      // unchanged.
      menuStack.Add(menuName);
    }
    else
      Debug.LogWarning(ERR_MENU_CREATE + " - " + menuName);
  }
  private void popMenu()
  {
    if (menuStack.Count > 0)
    {
      Transform t = transform.FindChild((string)menuStack[menuStack.Count - 1]);

      if (t)
        GameObject.Destroy(t.gameObject);
      else
        Debug.LogWarning(ERR_MENU_FIND + " - " + (string)menuStack[menuStack.Count - 1]);

      menuStack.RemoveAt(menuStack.Count - 1);
    }
  }

  private string currentMenu()
  {
    return menuStack.Count > 0 ? (string)menuStack[menuStack.Count - 1] : ERR_STACK_EMPTY;
  }

}
