/*
 * Collects the job, sex and name for a new role. Init wires the job, sex, random-name and create
 * buttons, and OpenView(reset, opened) can reset the choices before opening. Each open reselects
 * the job panel, loads the random name lists and fills in a first name. The create button checks
 * the typed name through RoleRandomNameMode and hands an accepted name, with job and sex, to
 * LoginControl.CreateRole.
 */
using com.game.module.login;
using com.game.module.login.rolecreate;
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;

namespace com.game.module.rolecreate
{
    /// <summary>
    /// Role creation, opened by CartoonView: a job (1 to 3), a sex (1 man, 2 woman) and a name,
    /// typed or drawn from the random name lists; create sends them to the server, whose 1_3
    /// reply LoginControl handles.
    /// </summary>
    public class RoleCreateView : BaseView<RoleCreateView>
    {
        private UIInput nameInput;
        private RoleCreateJobInfo jobInfo;
        /// <summary>
        /// Both start at 1 and keep their last choice across opens unless OpenView is called with
        /// reset.
        /// </summary>
        private int job = 1;
        private int sex = 1;
        private System.Action afterOpen;

        public override string url
        {
            get { return "UI/RoleCreate/RoleCreateView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            nameInput = FindInChild<UIInput>("name/input");
            FindInChild<Button>("name/btn_random").onClick = RandomOnClick;
            FindInChild<Button>("btn_create").onClick = CreateOnClick;
            jobInfo = new RoleCreateJobInfo();
            jobInfo.buildView(FindChild("jobinfo"));
            for (int i = 1; i <= 3; i++)
            {
                // Copied on each pass so each button's delegate keeps its own number; capturing i
                // directly would give every job button the final value 4.
                int value = i;
                FindInChild<Button>("job/" + i).onClick = delegate { SelectJob(value); };
            }
            for (int i = 1; i <= 2; i++)
            {
                int value = i;
                // Choosing a sex also draws a new random name for that sex.
                FindInChild<Button>("sex/" + i).onClick = delegate { sex = value; RandomOnClick(null); };
            }
        }

        /// <summary>
        /// reset true starts again from the first job and sex; opened runs once the view is open.
        /// </summary>
        public void OpenView(bool reset, System.Action opened)
        {
            if (reset)
            {
                job = 1;
                sex = 1;
            }
            afterOpen = opened;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            SelectJob(job);
            // The callback fills in a random name once the name data has loaded.
            Singleton<RoleRandomNameMode>.Instance.LoadRandomNameData(delegate { RandomOnClick(null); });
            if (afterOpen != null)
            {
                // Cleared before the call so the action runs only once, even if it opens the view
                // again.
                System.Action opened = afterOpen;
                afterOpen = null;
                opened();
            }
        }

        private void SelectJob(int value)
        {
            job = value;
            jobInfo.SetJob(job);
        }

        private void RandomOnClick(GameObject go)
        {
            nameInput.value = Singleton<RoleRandomNameMode>.Instance.getRandomName(sex);
        }

        private void CreateOnClick(GameObject go)
        {
            // A null or empty result from CheckName rejects the name: a message shows and nothing
            // is sent.
            string name = Singleton<RoleRandomNameMode>.Instance.CheckName(nameInput.value);
            if (string.IsNullOrEmpty(name))
            {
                MessageManager.Show(LanguageManager.GetWord("ChangeNameView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            // Job and sex are cast to bytes for the request.
            Singleton<LoginControl>.Instance.CreateRole(name, (byte)job, (byte)sex);
        }
    }
}
