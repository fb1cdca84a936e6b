// Stand-in for the vendor's TranslationManager library, which is not to be had: finds the
// languages of a string resource assembly and sets the Culture of its strings class.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace TranslationManager
{
    public class LocalizationInfo
    {
        public LocalizationInfo(string code)
        {
            Code = code;
        }

        public string Code { get; private set; }

        public override string ToString()
        {
            return new CultureInfo(Code).NativeName;
        }
    }

    public static class TranslationHelper
    {
        private static PropertyInfo mCultureProperty;
        private static List<LocalizationInfo> mAvailableLanguages = new List<LocalizationInfo>();

        public static List<LocalizationInfo> AvailableLanguages
        {
            get { return mAvailableLanguages; }
        }

        public static LocalizationInfo SelectedLocalizationInfo { get; private set; }

        public static bool LanguageSelected { get; private set; }

        /// <summary>
        /// The available languages are the assembly's neutral language and each culture folder
        /// beside it that holds a satellite assembly. The given language is used when it is one of
        /// them, else the system's UI language where it is, else the neutral language.
        /// </summary>
        public static void ApplyLocalization(string language, string assemblyName, string typeName)
        {
            Assembly assembly = Assembly.Load(assemblyName);
            mCultureProperty = assembly.GetType(typeName, true).GetProperty("Culture", BindingFlags.Public | BindingFlags.Static);
            var neutral = (NeutralResourcesLanguageAttribute)Attribute.GetCustomAttribute(assembly, typeof(NeutralResourcesLanguageAttribute));
            mAvailableLanguages = new List<LocalizationInfo> { new LocalizationInfo(neutral.CultureName) };
            foreach (string folder in Directory.GetDirectories(Path.GetDirectoryName(assembly.Location)))
            {
                if (File.Exists(Path.Combine(folder, assemblyName + ".resources.dll")))
                {
                    mAvailableLanguages.Add(new LocalizationInfo(Path.GetFileName(folder)));
                }
            }
            LanguageSelected = Find(language) != null;
            Select(Find(language) ?? Find(CultureInfo.CurrentUICulture.Name) ?? mAvailableLanguages[0]);
        }

        public static void SetSelectedLanguage(string code)
        {
            LocalizationInfo info = Find(code);
            if (info != null)
            {
                Select(info);
                LanguageSelected = true;
            }
        }

        /// <summary>
        /// A dialog that lists the available languages; its OK selects the chosen one.
        /// </summary>
        public static Form GetLanguageSelectionForm(string title, string label, string ok, string cancel, Icon icon)
        {
            var form = new Form { Text = title, Icon = icon, ClientSize = new Size(300, 120), FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterParent };
            var lblLanguage = new Label { Text = label, Location = new Point(12, 12), AutoSize = true };
            var cmbLanguage = new ComboBox { Name = "cmbLanguage", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 40), Width = 276 };
            cmbLanguage.Items.AddRange(mAvailableLanguages.ToArray());
            cmbLanguage.SelectedItem = SelectedLocalizationInfo;
            var btnOk = new Button { Text = ok, DialogResult = DialogResult.OK, Location = new Point(132, 85) };
            var btnCancel = new Button { Text = cancel, DialogResult = DialogResult.Cancel, Location = new Point(213, 85) };
            btnOk.Click += (sender, e) => SetSelectedLanguage(((LocalizationInfo)cmbLanguage.SelectedItem).Code);
            form.Controls.AddRange(new Control[] { lblLanguage, cmbLanguage, btnOk, btnCancel });
            form.AcceptButton = btnOk;
            form.CancelButton = btnCancel;
            return form;
        }

        private static LocalizationInfo Find(string code)
        {
            return mAvailableLanguages.Find(info => string.Equals(info.Code, code, StringComparison.OrdinalIgnoreCase));
        }

        private static void Select(LocalizationInfo info)
        {
            SelectedLocalizationInfo = info;
            mCultureProperty.SetValue(null, new CultureInfo(info.Code));
        }
    }
}
