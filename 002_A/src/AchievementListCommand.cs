/*
 * Turns a server response into a list of achievement records and passes it on to the network
 * callback. Request starts the packet and reads an integer result. When the result is 0, it reads
 * records until it meets the id 65535. Each record is an id, a status byte, and an integer value
 * that appears only when the status is 0. The result struct carries the code and the list to
 * Network.Instance.CallbackServerResponse under the packet's protocol. On failure the list is
 * empty.
 */
using System.Collections.Generic;

using static GameDB;

public class AchievementListCommand : Command {
    public struct AchievementListResult {
        public int result;
        public List<Achievement> achievementList;

        public AchievementListResult(int result, List<Achievement> achievementList) {
            this.result = result;
            this.achievementList = achievementList;
        }
    }

    public AchievementListCommand() {
    }

    public override void Request(ZPacketOut _data) {
        _data.StartPacket(true);
        var result = _data.popInt();
        var achievementList = new List<Achievement>();
        if (result == 0) {
            var achievementId = _data.popUShort();
            // 65535 is ushort.MaxValue and marks the end of the list, so the loop reads the next
            // id as its last step.
            while (achievementId != 65535) {
                var status = _data.popByte();
                var value = 0;
                // The value field exists only for status 0. Popping it for other statuses would
                // shift every later read, so their value stays 0.
                if (status == 0) {
                    value = _data.popInt();
                }

                // Status 2 is only logged. The record is still added below.
                if (status == 2) {
                    AbstractSingleton<Logger>.Instance.LOG_ERROR("ACHIVE STATUS " + achievementId + " ==  ERASE; value :" + value + ";; " + status);
                }

                var achievement = new Achievement();
                achievement.ID = achievementId;
                achievement.value = value;
                achievement.status = status;
                achievementList.Add(achievement);
                achievementId = _data.popUShort();
            }
        } else {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("Request is Failed: /result=>" + result);
        }

        // This call runs on success and on failure.
        Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new AchievementListResult(result, achievementList));
    }
}
