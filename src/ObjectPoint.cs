/*
 * Spawns the serialized prefab as a child of this point when the scene starts, and in the editor
 * draws a colour-coded gizmo for the chosen ObjType plus the prefab's name as an icon.
 */
using UnityEngine;

/// <summary>
/// 配置するオブジェクトを決める
/// </summary>
public class ObjectPoint : MonoBehaviour
{
    [SerializeField]
    private GameObject prefab = default;

    private enum ObjType
    {
        ENEMY,
        CRISTAL,
        FLOOR,
        TRAP,
    };

    [SerializeField]
    private ObjType m_objType = default;
    private void Start()
    {
        var obj = Instantiate(prefab, Vector3.zero, Quaternion.identity);
        // Passing false keeps the zero position as a local offset, so the instance sits exactly on
        // this point.
        obj.transform.SetParent(this.transform, false);
    }

    private void OnDrawGizmos()
    {
        switch (m_objType)
        {
            case ObjType.ENEMY:
                Gizmos.color = new Color(1, 0, 0, 0.5f);
                Gizmos.DrawSphere(this.transform.position, 1);
                break;
            case ObjType.CRISTAL:
                Gizmos.color = new Color(0, 0, 1, 0.5f);
                Gizmos.DrawSphere(this.transform.position, 1);
                break;
            case ObjType.FLOOR:
                break;
            default:
                break;
        }

        if (prefab != null)
        {
            Gizmos.DrawIcon(this.transform.position, prefab.name, true);
        }
    }
}
