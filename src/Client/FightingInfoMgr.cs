/*
 * Keeps one lazily created instance that passes the player's current reputation from the shared
 * role data to whichever fighting UI is set in fightingUI; with none set, a refresh does nothing.
 */
namespace Client
{
    /// <summary>
    /// Singleton that forwards reputation changes to fightingUI when one is set.
    /// </summary>
    public class FightingInfoMgr
    {
        public IFightingUIMgr fightingUI;
        private static FightingInfoMgr instance;

        private FightingInfoMgr()
        {
        }

        public static FightingInfoMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FightingInfoMgr();
                }
                return instance;
            }
        }

        public void RefreshReputation()
        {
            if (fightingUI != null)
            {
                // The value is read at call time, so the role data must already be loaded.
                fightingUI.RefreshReputation(GameRoleData.RoleData.roleInfo.Sys_User.su_reputation);
            }
        }
    }
}
