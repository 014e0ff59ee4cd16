/*
 * Reads and writes user accounts through stored procedures and direct SQL, creating a fresh
 * DataAcc for every call. The static Language field is shared by all instances and picks the Farsi
 * or English display procedure. Passwords travel through one Encoding instance together with the
 * user's name. They are encoded on insert and update, and decoded in UsersList only when the Users
 * table has an IsPasswordCoded column. InsertAdmin writes that column directly, so the column must
 * exist before InsertAdmin runs.
 */
using System;
using DataLayer;

namespace CommonLayer
{
    /// <summary>
    /// User operation class
    /// </summary>
    public class Users
    {
        /// <summary>
        /// Shared by every caller. A value of 0 (Farsi) selects Users_Display, and any other value
        /// selects Users_DisplayEng, in both UsersList and Display.
        /// </summary>
        public static int Language;
        /// <summary>
        /// One encoder per instance. It encodes passwords on write and decodes them in UsersList,
        /// and every call passes the user name as the second argument.
        /// </summary>
        private readonly Encoding _objEncoding = new Encoding();

        #region DisplayUserNameAndPassword

        /// <summary>
        /// Returns one row per user as [name, password, column 0, column 4] of the display result,
        /// or null when the result table is null; three rows give a 3x4 array. The setter discards
        /// any value.
        /// </summary>
        public string[,] UsersList
        {
            get
            {
                DataAcc dataAcc = new DataAcc();
                var pr = new System.Data.SqlClient.SqlParameter[0];
                var commandName = Language == (int)SelectedLanguage.Farsi ? "Users_Display" : "Users_DisplayEng";
                var dt = dataAcc.Execute(commandName, StType.Store, pr);
                // Zero rows here means Users has no IsPasswordCoded column, and stored passwords
                // are then returned as they are instead of decoded.
                var dtCols = dataAcc.ExecuteTextCommand("SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Users' AND COLUMN_NAME = 'IsPasswordCoded'", StType.Store, pr);

                if (dt != null)
                {
                    var userInfoArr = new string[dt.Rows.Count, 4];
                    object[] userinfo;
                    for (var i = 0; i != dt.Rows.Count; i++)
                    {
                        userinfo = dt.Rows[i].ItemArray;

                        // The name is trimmed and reused as the second argument to the decoder
                        // below.
                        userInfoArr[i, 0] = userinfo[1].ToString().Trim();
                        // Any exception while reading or decoding the password is swallowed,
                        // leaving that cell null while the row's other cells are still filled.
                        try
                        {
                            userInfoArr[i, 1] = dtCols.Rows.Count == 0
                                ? userinfo[2].ToString()
                                : _objEncoding.CheckAnddDecodePassword(userinfo[2].ToString().Trim(),
                                    userinfo[1].ToString().Trim());
                        }
                        catch
                        {
                        }
                        userInfoArr[i, 2] = userinfo[0].ToString();
                        userInfoArr[i, 3] = userinfo[4].ToString();
                    }
                    return userInfoArr;
                }
                return null;
            }

            set { }
        }

        public System.Data.DataTable Display()
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[0];
            return dataAcc.Execute(Language == (int) SelectedLanguage.Farsi ? "Users_Display" : "Users_DisplayEng", StType.Store, pr);
        }

        public System.Data.DataTable DisplayIsPassCodedColumn()
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[0];
            return dataAcc.Execute("Users_DisplayColumn_IsPassCoded", StType.Store, pr);
        }
        #endregion

        /// <summary>
        /// Runs as a non-query, and nothing comes back to the caller.
        /// </summary>
        public void AddIsPassCodedColumn()
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[0];
            dataAcc.Execute("Users_Add_ColumnIsPassCoded", StType.NonQuery, pr);
        }

        public static void InsertAdmin()
        {
            var dataAcc = new DataAcc();
            // The IF NOT EXISTS guard makes repeated calls insert at most one row named Admin. The
            // password literal is written as it stands, with IsPasswordCoded set, and is not
            // passed through _objEncoding.
            dataAcc.Execute("IF NOT EXISTS (SELECT * FROM dbo.Users WHERE Name='Admin') " +
                                "begin INSERT INTO users(name,Password,Access,usertype,State,IsPasswordCoded) " +
                                    "VALUES('Admin','MTQ4OTE=','111','0','0','True') END");
        }

        /// <summary>
        /// این متد فقط و فقط برای آپدیت پسورد همه کاربران استفاده میشود.
        /// همه اطلاعات دیگه میمونند فقط پسورد هارو آپدیت میکنیم
        /// </summary>
        public void UpdatePassword(System.Collections.Generic.List<UserInfoUpdates> user)
        {
            // Capacity equals user.Count because each list is built with that capacity, so both
            // loops copy every entry. Ids and passwords keep the same index order, so entry i of
            // each list describes the same user. A null list throws here.
            var userIdList = new System.Collections.Generic.List<int>(user.Count);
            for (int i = 0; i < userIdList.Capacity; i++)
                userIdList.Add(user[i].UserId);

            var userPassList = new System.Collections.Generic.List<string>(user.Count);
            for (int i = 0; i < userPassList.Capacity; i++)
                userPassList.Add(user[i].UserPass);

            // Passwords are sent exactly as supplied, unlike Insert, Update and the other
            // UpdatePassword overload, which encode them first.
            var pv = new ParameterValue(user.Count);
            pv.AddParamWithValues("@UserId", userIdList);
            pv.AddParamWithValues("@Password", userPassList);

            DataAcc objectAcc = new DataAcc();

            objectAcc.Execute("Users_Update_Pwd1", pv);
        }

        public void Update(string name, string password, string access, int userType, string id, int state)
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[6];
            pr[0] = new System.Data.SqlClient.SqlParameter();
            pr[0].ParameterName = "@Name";
            pr[0].Value = name;
            pr[1] = new System.Data.SqlClient.SqlParameter();
            pr[1].ParameterName = "@Password";
            // Encoded together with the name, matching UsersList, which also passes the name when
            // decoding.
            pr[1].Value = _objEncoding.PasswordEncoding(password, name);
            pr[2] = new System.Data.SqlClient.SqlParameter();
            pr[2].ParameterName = "@Access";
            pr[2].Value = access;
            pr[3] = new System.Data.SqlClient.SqlParameter();
            pr[3].ParameterName = "@UserType";
            pr[3].Value = userType;
            pr[4] = new System.Data.SqlClient.SqlParameter();
            pr[4].ParameterName = "@ID";
            pr[4].Value = id;
            pr[5] = new System.Data.SqlClient.SqlParameter();
            pr[5].ParameterName = "@State";
            pr[5].Value = state;
            dataAcc.Execute("Users_Update", StType.NonQuery, pr);
        }

        public void Delete(string id)
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[1];
            pr[0] = new System.Data.SqlClient.SqlParameter();
            pr[0].ParameterName = "@ID";
            pr[0].Value = id;
            dataAcc.Execute("Users_Delete", StType.NonQuery, pr);
        }

        public void Insert(string name, string password, string access, int userType, int state)
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[5];
            pr[0] = new System.Data.SqlClient.SqlParameter();
            pr[0].ParameterName = "@Name";
            pr[0].Value = name;
            pr[1] = new System.Data.SqlClient.SqlParameter();
            pr[1].ParameterName = "@Password";
            // Encoded with the name in the same way as Update, so UsersList can decode it with
            // that same name.
            pr[1].Value = _objEncoding.PasswordEncoding(password, name);
            pr[2] = new System.Data.SqlClient.SqlParameter();
            pr[2].ParameterName = "@Access";
            pr[2].Value = access;
            pr[3] = new System.Data.SqlClient.SqlParameter();
            pr[3].ParameterName = "@UserType";
            pr[3].Value = userType;
            pr[4] = new System.Data.SqlClient.SqlParameter();
            pr[4].ParameterName = "@State";
            pr[4].Value = state;
            dataAcc.Execute("Users_Insert", StType.NonQuery, pr);
        }

        public void UpdatePassword(string name, string newPassword)
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[2];
            pr[0] = new System.Data.SqlClient.SqlParameter();
            pr[0].ParameterName = "@Name";
            pr[0].Value = name;
            pr[1] = new System.Data.SqlClient.SqlParameter();
            pr[1].ParameterName = "@Password";
            // The name is used both as @Name and as the encoder's second argument.
            pr[1].Value = _objEncoding.PasswordEncoding(newPassword, name);
            dataAcc.Execute("Users_Update_Pwd", StType.NonQuery, pr);
        }

        #region دریافت اطلاعات کاربران برای تغییر کلیدهای رمزنگاری
        /// <summary>
        /// Pairs a user id with a password for the batch UpdatePassword overload, which reads both
        /// values in list order.
        /// </summary>
        public class UserInfoUpdates
        {
            public int UserId { get; set; }
            public string UserPass { get; set; }

            public UserInfoUpdates(int userid, string userPassword)
            {
                UserId = userid;
                UserPass = userPassword;
            }
        }
        #endregion
    }
}
