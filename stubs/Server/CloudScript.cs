// Stand-in server: stands in for the online backend's Cloud Script functions that the game calls by name.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;

namespace StandInServer
{
    public partial class Backend
    {
        /// <summary>How long an invitation to a co-op match stays on offer.</summary>
        private const long INVITE_LIFETIME_MS = 60 * 1000;

        /// <summary>
        /// Fixed C# cases stand in for the title's CloudScript, which PlayFab runs as uploaded
        /// JavaScript; the revision and PlayStream options of the request are not read.
        /// </summary>
        private JObject executeCloudScript(Account me, ExecuteCloudScriptRequest request)
        {
            JObject args = request.FunctionParameter as JObject ?? new JObject();
            ExecuteCloudScriptResult result = new ExecuteCloudScriptResult { Logs = new List<LogStatement>() };
            JToken value = null;

            switch (request.FunctionName)
            {
                case "setOnline":
                    me.LastOnline = now();
                    dirty = true;
                    break;

                case "getOnlineTime":
                    // Milliseconds since the player's last online update.
                    Account target = find((string)args["targetUser"]);
                    if (target == null) result.Error = scriptError("User not found: " + args["targetUser"]);
                    else value = new JValue(now() - target.LastOnline);
                    break;

                case "getMultiplayerInvites":
                    // A JSON string {"invites": [...]}, each invitation still on offer.
                    me.Invites.RemoveAll(i => now() - i.sent > INVITE_LIFETIME_MS);
                    JArray invites = new JArray();
                    foreach (Invite invite in me.Invites)
                    {
                        invites.Add(new JObject
                        {
                            ["inviterId"] = invite.inviterId,
                            ["inviterName"] = invite.inviterName,
                            ["levelId"] = invite.levelId,
                            ["roomName"] = invite.roomName
                        });
                    }
                    value = new JValue(new JObject { ["invites"] = invites }.ToString(Formatting.None));
                    dirty = true;
                    break;

                case "inviteToMultiplayerMatch":
                    Account invited = find((string)args["targetPlayer"]);
                    if (invited == null)
                    {
                        result.Error = scriptError("User not found: " + args["targetPlayer"]);
                        break;
                    }
                    invited.Invites.RemoveAll(i => i.inviterId == me.PlayFabId);
                    invited.Invites.Add(new Invite
                    {
                        inviterId = me.PlayFabId,
                        inviterName = me.DisplayName ?? me.FacebookName,
                        levelId = (int?)args["targetLevel"] ?? 0,
                        roomName = (string)args["targetRoom"],
                        sent = now()
                    });
                    result.Logs.Add(new LogStatement { Level = "Info", Message = "Invited " + invited.PlayFabId + " to room " + args["targetRoom"] });
                    dirty = true;
                    break;

                case "startNewQuestWait":
                    me.QuestWaitEnd = now() + ((long?)args["questLength"] ?? 0) * 1000;
                    dirty = true;
                    break;

                case "stopNewQuestWait":
                    me.QuestWaitEnd = 0;
                    dirty = true;
                    break;

                default:
                    result.Error = new ScriptExecutionError { Error = "CloudScriptNotFound", Message = "No function named " + request.FunctionName + " was found to execute" };
                    break;
            }

            // Execution time, memory and API call counts stay at their defaults, unlike PlayFab,
            // which reports them.
            JObject json = JObject.FromObject(result);
            json["FunctionResult"] = value;
            return new JObject { ["result"] = json };
        }

        private static ScriptExecutionError scriptError(string message)
        {
            return new ScriptExecutionError { Error = "JavascriptException", Message = message, StackTrace = "Error: " + message };
        }
    }
}
