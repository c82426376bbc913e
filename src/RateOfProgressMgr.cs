/*
 * Places three progress markers along the track at 25%, 50% and 75% of the z distance from the
 * player to the finish trigger, and shows the level label. The work runs 0.1 s after Start through
 * Invoke, so it reads the player and finish positions at that moment.
 */
using UnityEngine;

public class RateOfProgressMgr : MonoBehaviour
{
    //进度标
    public TextMesh Te_1;
    public TextMesh Te_2;
    public TextMesh Te_3;
    public TextMesh Leve;
    public static RateOfProgressMgr Instance;
    float percentage_1 = 25, percentage_2 = 50, percentage_3 =75 ;
    //路程总长度
    float sumLength;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Invoke(nameof(CalculationOfPosition), 0.1f);
    }

    //计算
    public void CalculationOfPosition() {
        // Measured along z only, from the player's position at the time of the call.
        sumLength = FinishTrigger.Instance.transform.position.z - CPlayer.Instance.transform.position.z;

        PositionAssignment(Te_1, sumLength, percentage_1);
        PositionAssignment(Te_2, sumLength, percentage_2);
        PositionAssignment(Te_3, sumLength, percentage_3);
        // The label is built from SceneControl's current level number.
        Leve.text = "第 " + SceneControl.Instance.CurLevel.ToString() + " 关";
        Leve.gameObject.SetActive(true);
    }

    //进度位置
    private void PositionAssignment(TextMesh textmesh, float sumLength,float percentage) {
        textmesh.gameObject.SetActive(true);
        Vector3 position = textmesh.transform.position;
        // Example: player at z = 10 and finish at z = 210 give sumLength = 200. The 50% marker
        // goes to 200*50/100 + 10 = 110.
        position.z = sumLength * percentage / 100+ CPlayer.Instance.transform.position.z;
        textmesh.transform.position = position;
    }
}
