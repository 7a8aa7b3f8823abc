/*
 * Declares an empty MonoBehaviour component that holds no fields and adds no behaviour.
 */
using UnityEngine;
public class CCPluginMgr : MonoBehaviour {
    
}
