/*
 * Builds a client-side fusion record from a Player. The id and experience are copied, and the
 * parallel doctor arrays are zipped into CDoctorData entries.
 */
using UnityEngine;

public class CDoctorData
{
    public int doctorID;

    // 단순 경험치
    public int doctorEXP;

    public long doctor_cooltime;



    public CDoctorData(int argID, int argEXP, long endCoolTime)
    {
        doctorID = argID;
        doctorEXP = argEXP;
        doctor_cooltime = endCoolTime;
    }
}

public class CFusionData
{
    public int fusionID;
    // 단순 경험치
    public int fusionEXP;

    public CommonItem[] partList;

    public CDoctorData[] doctorList;

    public CFusionData(Player item)
    {
        fusionID = item.fusion_id;
        fusionEXP = item.fusion_exp;
        // This constructor leaves partList null.
        partList = null;
        doctorList = null;

        // Null or empty doctor_ids leave doctorList null. doctor_exps and doctor_cooltimes are
        // read by the same index, so each must be at least as long as doctor_ids.
        if (item.doctor_ids != null)
        {
            if (item.doctor_ids.Length > 0)
            {
                doctorList = new CDoctorData[item.doctor_ids.Length];
                for (int i = 0; i < item.doctor_ids.Length; ++i)
                {
                    doctorList[i] = new CDoctorData(item.doctor_ids[i], item.doctor_exps[i], item.doctor_cooltimes[i]);
                }
            }
        }
    }

}
