/*
 * Reuses PartnerUIPartnerListManager unchanged, declaring no members of its own.
 */
using UnityEngine;



public class PartnerUISkillSenderListManager : PartnerUIPartnerListManager
{
}
