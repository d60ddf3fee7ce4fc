/*
 * Holds project description text. The constructor fills all four fields with the same localized
 * string, looked up by the current language ID and the IDS_ExterningProject resource, so each
 * field starts with that identical text until a caller overwrites it.
 */
namespace TelveVik.DataSturct
{
    public class Description
    {
        public string ProjectNumber;
        public string ProjectName;
        public string ProjectTask;
        public string ClientName;
        public Description()
        {
            ProjectNumber = (string)Util.LoadString(MultiLanguage.languageID,
                  Util.IDS_ExterningProject, "IDS_ExterningProject", null, false);
            ProjectName = (string)Util.LoadString(MultiLanguage.languageID, Util.IDS_ExterningProject,
      "IDS_ExterningProject", null, false);
            ProjectTask = (string)Util.LoadString(MultiLanguage.languageID, Util.IDS_ExterningProject,
      "IDS_ExterningProject", null, false);
            ClientName = (string)Util.LoadString(MultiLanguage.languageID, Util.IDS_ExterningProject,
      "IDS_ExterningProject", null, false);

        }
    }

}
