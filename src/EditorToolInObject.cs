/*
 * Editor helper that places copies of a prefab evenly along the straight line from startPos to
 * endPos and parents them under this object. The shape-based spawner switches on _shapeType, but
 * none of its cases does anything yet.
 */
using UnityEngine;

public class EditorToolInObject : MonoBehaviour
{
    [Header("起始位置")]
    public Transform startPos;
    [Header("结束位置")]
    public Transform endPos;
    [Header("数量")]
    public int num;
    [Header("生成的预设")]
    public GameObject prefab;
    [Header("图形类型")]
    public ShapeType _shapeType;
    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// 开始批量生成，从起始点到结束点
    /// </summary>
    public void StartSapwner()
    {

        Vector3 dis = endPos.position - startPos.position;

        // The span is divided into num-1 gaps, so the first copy sits on startPos and the last on
        // endPos. For example, num 5 over 8 units gives 2-unit steps at 0, 2, 4 and 6, with the
        // final copy placed separately at 8.
        Vector3 subLength = dis / (num - 1);

        for (int i = 0; i < num - 1; i++)
        {
            GameObject go = GameObject.Instantiate(prefab);

            go.name = prefab.name;

            Vector3 pos = startPos.position + subLength * i;
            go.transform.position = pos;
            //放到spawner的子节点里面
            go.transform.SetParent(transform);

        }

        // The final copy is put exactly on endPos, bringing the total to num copies. With num 1
        // the loop above creates nothing, and this is the only copy.
        GameObject nodepos = GameObject.Instantiate(prefab);

        nodepos.name = prefab.name;

        nodepos.transform.position = endPos.position;

        //放到spawner的子节点里面
        nodepos.transform.SetParent(transform);

    }


    //生成障碍形状
    public void StartSpawnerNormalShape()
    {
        switch (_shapeType)
        {
            case ShapeType.Square:
                break;

            case ShapeType.Diamond:
                break;
            default:
                break;
        }
    }
}
