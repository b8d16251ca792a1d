/*
 * Turns a server response into achievement progress records and passes them to the network
 * callback. Request starts the packet and reads an integer result. When the result is 0, it reads
 * records until the id 65535. Each record is read in a fixed order: id, previous integer value,
 * current integer value, then status byte. Every field is popped for every record, and the results
 * are wrapped with the code in AchievementProgressResult. The callback is sent whether the request
 * succeeded or failed.
 */
using System.Collections.Generic;

using static GameDB;

public class AchievementProgressCommand : Command {
    public struct AchievementProgressResult {
        public int result;
        public List<Achievement> achievementList;

        public AchievementProgressResult(int result, List<Achievement> achievementList) {
            this.result = result;
            this.achievementList = achievementList;
        }
    }

    public AchievementProgressCommand() {
    }

    public override void Request(ZPacketOut _data) {
        _data.StartPacket(true);
        var result = _data.popInt();
        var achievementList = new List<Achievement>();
        if (result == 0) {
            var achievementId = _data.popUShort();
            // 65535 (ushort.MaxValue) ends the list.
            while (achievementId != 65535) {
                // The previous value is always popped to keep the reader aligned, but it appears
                // only in the status 2 log.
                var previousValue = _data.popInt();
                var value = _data.popInt();
                var status = _data.popByte();
                if (status == 2) {
                    AbstractSingleton<Logger>.Instance.LOG_ERROR("ACHIVE STATUS " + achievementId + " ==  ERASE; value :" + previousValue + ";; " + status);
                }

                var achievement = new Achievement();
                achievement.ID = achievementId;
                // The stored value is the second integer, the current one.
                achievement.value = value;
                achievement.status = status;
                achievementList.Add(achievement);
                achievementId = _data.popUShort();
            }
        } else {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("Request is Failed: /result=>" + result);
        }

        Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new AchievementProgressResult(result, achievementList));
    }
}
