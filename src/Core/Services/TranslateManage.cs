/*
 * Builds the program's table of interface strings in one of two languages. ReadLanguageType reads
 * a Language setting from a Config.ini file and stores either "chs" or "en" in
 * SystemProperties.Language. InitTranslate calls it, then fills a new
 * SystemProperties.TranslateData dictionary, keyed by the string constants declared here, with
 * Chinese or English text for each key. Both methods write shared static state, so InitTranslate
 * must run before any code reads TranslateData. Calling it again rebuilds the table from the
 * file's current contents.
 */
using System;
using System.Collections.Generic;

namespace PrineVik.Core.Services {
    /// <summary>
    /// Every member is a constant, a nested enum or a static method, so no instance is ever needed.
    /// </summary>
    public class TranslateManage {
        /// <summary>
        /// Only the member names matter here. ReadLanguageType stores chs or en through ToString,
        /// and InitTranslate compares against the same ToString, so renaming a member changes the
        /// stored string on both sides together.
        /// </summary>
        public enum LanguageEnum
        {
            chs,
            en,
        };
        #region 语言翻译KEY值
        /// <summary>
        /// Each constant's string value is the dictionary key. No two constants may share a value,
        /// or the second Add in InitTranslate throws. Many English entries map a key to itself, so
        /// editing a value such as this one also changes the English text shown for it.
        /// </summary>
        public const string  HOTKEY_EDITOR_KEY= "Hotkey Editor";
        // 热键编辑器
        public const string  CATEGORY_REO_KEY= "Category Reorganization";
        // 组别重排
        public const string REAR_ALL_PLU_KEY = "Rearrange all plu";
        // 重排全部单品
        public const string  REAR_CONDITION_KEY= "Rearrangement Condition";
        // 重排条件
        public const string  REAR_BY_NUMBER_KEY= "Rearrange Number";
        // 按编号重排
        public const string  REAR_BY_NAME_KEY= "Rearrange Name";
        // 按名称重排
        public const string  CANCEL_KEY= "Cancel_dll";
        // 取消
        public const string  REAR_PLU_KEY= "Rearrange PLU";
        // 重排单品
        public const string  REAR_OBJECT_KEY= "Rearrange Object";
        // 重排对象
        public const string  REAR_ALL_PLU_CATEGORY_KEY= "Rearrange ALL";
        // 重排该类别下所有单品
        public const string  REAR_CHANGE_KEY = "Rearrange Change";
        // 重排将改变现有布局
        public const string  GENERATE_PLU_HK_KEY= "Generate PLU hotkey";
        // 生成单品热键
        public const string  DELETE_PLU_HK_KEY= "Delete PLU hotkey";
        // 删除单品热键
        public const string  CLEAR_PLU_HK_KEY= "Clear PLU hotkey";
        // 清空单品热键
        public const string SURE_CLEAR_KEY = "SureClear";
        // 确定要清空所有热键
        public const string  YES_KEY= "Yes";
        // 是
        public const string  NO_KEY= "No";
        // 否
        public const string  LAYOUT_SETTINGS_KEY= "Layout Settings";
        // 布局设置
        public const string  ROW_KEY= "Row";
        // 行
        public const string  COL_KEY= "Column";
        // 列
        public const string  PLU_HK_KEY= "PLU hotkey";
        // 单品热键
        public const string  GROUP_HK_KEY= "Group hotkey";
        // 组别热键
        public const string  SAVE_KEY= "Save";
        // 保存
        public const string  EXIT_KEY= "Exit_dll";
        // 退出
        public const string  TIPS_KEY= "Tips";
        // 提示
        public const string  LY_SETTINGS_SUCCESS_KEY= "Layout settings success";
        // 布局设置成功
        public const string  OK_KEY= "OK";
        // 确定
        public const string  SYNC_DATA_KEY = "Synchronous_data_dll";
        // 同步数据
        public const string  SELECT_KEY = "Select_dll";
        // 选择
        public const string  ADDR_KEY = "Address_dll";
        // 地址
        public const string  NAME_KEY = "Name_dll";
        // 名称
        public const string  STATUS_KEY = "Status_dll";
        // 状态
        public const string  ALL_KEY = "All_dll";
        // 全部
        public const string  DOWNLOAD_KEY = "Download_dll";
        // 下载
        public const string  UPLOAD_KEY = "Upload_dll";
        // 上传
        public const string  SYNC_DATA_COMPLETE_KEY = "Synchronous_data_completed_dll";
        // 同步数据完成
        public const string  CONNECTING_KEY = "Connecting_dll";
        // 连接中
        public const string  SYNC_PARAMETER_KEY = "Synchronous_parameter_dll";
        // 同步参数
        public const string  SYNC_GROUP_KEY = "Synchronous_group_dll";
        // 同步组
        public const string  COMPLETE_KEY = "Complete_dll";
        // 完成
        public const string  SYNC_HK_KEY = "Synchronous_hotkeys_dll";
        // 同步热键
        public const string  SELECT_UPLOAD_DEVICE_KEY = "Please_select_upload_device_dll";
        // 请选择上传设备
        public const string  SELECT_DOWNLOAD_DEVICE_KEY = "Please_select_download_device_dll";
        // 请选择下载设备
        public const string  SAVE_SUCCESS_KEY = "Save successfully";
        // 保存成功
        public const string  DATA_CONVERT_FAIL_KEY = "Data conversion failed";
        // 数据转换失败
        public const string  WARN_KEY = "Warn";
        // 警告
        public const string  INPUT_INT_KEY = "Input int num";
        // 请输入整数
        #region 字符串
        public const string TICK_NONE_KEY = @"Tick_None_dll"; // 全不选
        /// <summary>
        /// Every key with a _dll suffix gets explicit wording in both tables, because showing the
        /// raw key text would include the suffix.
        /// </summary>
        public const string MANUALSTOP_KEY = @"ManualStop_dll"; //手动停止
        public const string FAIL_KEY = @"Fail_dll";//失败
        public const string DEVICEOFFLINE_KEY = @"DeviceOffline_dll";//设备离线
        public const string FILENOTEXISTS_KEY = @"FileNotExists_dll";//文件不存在
        public const string DEVICEUNSUPPORT_KEY = @"DeviceUnSupport_dll";//设备不支持
        public const string SELECTDEVICE_KEY = @"SelectDevice_dll"; //select device to synchronize!
        public const string UPLOADUNSUPPORTMUTIDEVICE_KEY = @"UploadUnSupportMutiDevice_dll"; //Only allow single device to upload data!
        #endregion
        #endregion
        #region 读取配置配置语言类型
        // 读取语言类型
        public static void ReadLanguageType() {
            // The path is the application base directory with every case-sensitive occurrence of
            // TsHotkey removed, followed by \Config\Config.ini. For example, a base of
            // C:\App\TsHotkey\ becomes C:\App\\ and then C:\App\\\Config\Config.ini, with the
            // surrounding separators left in place. When the base contains no TsHotkey, the suffix
            // is simply appended to it.
            IniFile ctrl = new IniFile(AppDomain.CurrentDomain.SetupInformation.ApplicationBase.Replace("TsHotkey", "") + "\\Config\\Config.ini");
            // Reads key Language from section System. The third argument is the same literal that
            // is tested on the next line.
            String language = ctrl.ReadString("System", "Language", "简体中文");
            // Only an exact ordinal match on 简体中文 selects Chinese. Every other value selects
            // English, including null, an empty string, or a padded or differently spelled Chinese
            // name.
            if (language == "简体中文") {
                // The enum member's name is stored, not its numeric value, and InitTranslate tests
                // this exact string.
                SystemProperties.Language = LanguageEnum.chs.ToString();
            }
            else {
                // English is the fallback for any setting that is not the exact Chinese literal,
                // so Language always ends up as one of the two enum names.
                SystemProperties.Language = LanguageEnum.en.ToString();
            }
        }
        #endregion
        #region 加载系统语言
        // 加载系统语言
        public static void InitTranslate() {
            // 加载配置
            ReadLanguageType();
            // 加载语言数据
            SystemProperties.TranslateData = new Dictionary<string, string>();
            // 简体中文
            if (SystemProperties.Language == LanguageEnum.chs.ToString()) {
                // Dictionary.Add throws ArgumentException on a repeated key, so each key may be
                // added only once per branch. A key added in only one branch is absent from the
                // other language's table, so a new key needs an entry in both branches.
                SystemProperties.TranslateData.Add(HOTKEY_EDITOR_KEY, "热键编辑器");
                SystemProperties.TranslateData.Add(CATEGORY_REO_KEY, "重组类别");
                SystemProperties.TranslateData.Add(REAR_CONDITION_KEY, "请选择重排条件");
                SystemProperties.TranslateData.Add(REAR_BY_NUMBER_KEY, "按编号重排");
                SystemProperties.TranslateData.Add(REAR_BY_NAME_KEY, "按名称重排");
                SystemProperties.TranslateData.Add(CANCEL_KEY, "取消");
                SystemProperties.TranslateData.Add(REAR_PLU_KEY, "重排单品");
                SystemProperties.TranslateData.Add(REAR_OBJECT_KEY, "选择重排对象");
                SystemProperties.TranslateData.Add(REAR_ALL_PLU_CATEGORY_KEY, "重排当前类别下所有单品");
                SystemProperties.TranslateData.Add(REAR_CHANGE_KEY, "重排将改变现有布局，确定要重排吗？");
                SystemProperties.TranslateData.Add(GENERATE_PLU_HK_KEY,"生成单品热键");
                SystemProperties.TranslateData.Add(DELETE_PLU_HK_KEY,"删除单品热键");
                SystemProperties.TranslateData.Add(CLEAR_PLU_HK_KEY,"清空单品热键");
                SystemProperties.TranslateData.Add(SURE_CLEAR_KEY,"确定要清空所有热键吗？");
                SystemProperties.TranslateData.Add(YES_KEY,"是");
                SystemProperties.TranslateData.Add(NO_KEY,"否");
                SystemProperties.TranslateData.Add(LAYOUT_SETTINGS_KEY,"布局设置");
                SystemProperties.TranslateData.Add(ROW_KEY,"行");
                SystemProperties.TranslateData.Add(COL_KEY,"列");
                SystemProperties.TranslateData.Add(PLU_HK_KEY,"单品热键");
                SystemProperties.TranslateData.Add(GROUP_HK_KEY,"组别热键");
                SystemProperties.TranslateData.Add(SAVE_KEY,"保存");
                SystemProperties.TranslateData.Add(EXIT_KEY,"退出");
                SystemProperties.TranslateData.Add(TIPS_KEY,"提示");
                SystemProperties.TranslateData.Add(LY_SETTINGS_SUCCESS_KEY,"布局设置成功");
                SystemProperties.TranslateData.Add(OK_KEY,"确定");
                SystemProperties.TranslateData.Add(SYNC_DATA_KEY,"同步数据");
                SystemProperties.TranslateData.Add(SELECT_KEY,"选择");
                SystemProperties.TranslateData.Add(ADDR_KEY,"地址");
                SystemProperties.TranslateData.Add(NAME_KEY,"名称");
                SystemProperties.TranslateData.Add(STATUS_KEY,"状态");
                // ALL_KEY is worded as select all in both languages, pairing with TICK_NONE_KEY's
                // select none.
                SystemProperties.TranslateData.Add(ALL_KEY,"全选");
                SystemProperties.TranslateData.Add(DOWNLOAD_KEY,"下载");
                SystemProperties.TranslateData.Add(UPLOAD_KEY,"上传");
                SystemProperties.TranslateData.Add(SYNC_DATA_COMPLETE_KEY,"同步数据完成");
                SystemProperties.TranslateData.Add(CONNECTING_KEY,"连接中");
                SystemProperties.TranslateData.Add(SYNC_PARAMETER_KEY,"同步参数");
                SystemProperties.TranslateData.Add(SYNC_GROUP_KEY,"同步组");
                SystemProperties.TranslateData.Add(COMPLETE_KEY,"完成");
                SystemProperties.TranslateData.Add(SYNC_HK_KEY,"同步热键");
                SystemProperties.TranslateData.Add(SELECT_UPLOAD_DEVICE_KEY, "请选择上传设备");
                SystemProperties.TranslateData.Add(SELECT_DOWNLOAD_DEVICE_KEY, "请选择下载设备");
                SystemProperties.TranslateData.Add(SAVE_SUCCESS_KEY,"保存成功");
                // Insertion order has no effect on keyed lookup, so REAR_ALL_PLU_KEY can be added
                // here, away from its place among the declarations.
                SystemProperties.TranslateData.Add(REAR_ALL_PLU_KEY,"重排所有单品");
                SystemProperties.TranslateData.Add(DATA_CONVERT_FAIL_KEY,"数据转换失败");
                SystemProperties.TranslateData.Add(WARN_KEY, "警告");
                SystemProperties.TranslateData.Add(INPUT_INT_KEY, "请输入整数");
                // The keys from here to the end of the branch come from the inner string region
                // and use the _dll suffix, so each gets real wording.
                SystemProperties.TranslateData.Add(TICK_NONE_KEY,"全不选");
                SystemProperties.TranslateData.Add(MANUALSTOP_KEY,"手动停止");
                SystemProperties.TranslateData.Add(FAIL_KEY,"失败");
                SystemProperties.TranslateData.Add(DEVICEOFFLINE_KEY,"设备离线");
                SystemProperties.TranslateData.Add(FILENOTEXISTS_KEY,"文件不存在");
                SystemProperties.TranslateData.Add(DEVICEUNSUPPORT_KEY,"设备不支持");
                SystemProperties.TranslateData.Add(SELECTDEVICE_KEY, "请选择设备");
                // After this line, each of the 55 declared key constants has exactly one Chinese
                // entry. The English branch adds the same 55 keys in the same order.
                SystemProperties.TranslateData.Add(UPLOADUNSUPPORTMUTIDEVICE_KEY, "上传不支持多设备");
            }
            // 英文
            else if (SystemProperties.Language == LanguageEnum.en.ToString()) {
                // Keys whose text already reads well map to themselves; for example, YES_KEY
                // yields Yes and SAVE_SUCCESS_KEY yields Save successfully. Keys with a _dll
                // suffix or terse text, such as REAR_CONDITION_KEY, get an explicit phrase
                // instead.
                SystemProperties.TranslateData.Add(HOTKEY_EDITOR_KEY,HOTKEY_EDITOR_KEY);
                SystemProperties.TranslateData.Add(CATEGORY_REO_KEY,CATEGORY_REO_KEY);
                // The key text Rearrangement Condition is expanded into a full instruction,
                // matching the Chinese entry for the same key.
                SystemProperties.TranslateData.Add(REAR_CONDITION_KEY,"Please select the rearrangement condition");
                SystemProperties.TranslateData.Add(REAR_BY_NUMBER_KEY,"Rearrange by Number");
                SystemProperties.TranslateData.Add(REAR_BY_NAME_KEY,"Rearrange by Name");
                // CANCEL_KEY's text is Cancel_dll, so it is spelled out as Cancel rather than
                // mapped to itself.
                SystemProperties.TranslateData.Add(CANCEL_KEY,"Cancel");
                SystemProperties.TranslateData.Add(REAR_PLU_KEY,REAR_PLU_KEY);
                SystemProperties.TranslateData.Add(REAR_OBJECT_KEY,"Select rearrange object");
                SystemProperties.TranslateData.Add(REAR_ALL_PLU_CATEGORY_KEY,"Rearrange all the PLU of current category");
                SystemProperties.TranslateData.Add(REAR_CHANGE_KEY,"Rearrange will change current layout, sure to rearrange?");
                SystemProperties.TranslateData.Add(GENERATE_PLU_HK_KEY,GENERATE_PLU_HK_KEY);
                SystemProperties.TranslateData.Add(DELETE_PLU_HK_KEY,DELETE_PLU_HK_KEY);
                SystemProperties.TranslateData.Add(CLEAR_PLU_HK_KEY,CLEAR_PLU_HK_KEY);
                SystemProperties.TranslateData.Add(SURE_CLEAR_KEY,"Sure to clear all hotkeys?");
                SystemProperties.TranslateData.Add(YES_KEY,YES_KEY);
                SystemProperties.TranslateData.Add(NO_KEY,NO_KEY);
                SystemProperties.TranslateData.Add(LAYOUT_SETTINGS_KEY,LAYOUT_SETTINGS_KEY);
                SystemProperties.TranslateData.Add(ROW_KEY,ROW_KEY);
                SystemProperties.TranslateData.Add(COL_KEY,COL_KEY);
                SystemProperties.TranslateData.Add(PLU_HK_KEY,PLU_HK_KEY);
                SystemProperties.TranslateData.Add(GROUP_HK_KEY,GROUP_HK_KEY);
                SystemProperties.TranslateData.Add(SAVE_KEY,SAVE_KEY);
                // EXIT_KEY's text is Exit_dll, so the English value drops the suffix and reads
                // Exit.
                SystemProperties.TranslateData.Add(EXIT_KEY,"Exit");
                SystemProperties.TranslateData.Add(TIPS_KEY,TIPS_KEY);
                SystemProperties.TranslateData.Add(LY_SETTINGS_SUCCESS_KEY,"Layout setting successfully");
                SystemProperties.TranslateData.Add(OK_KEY,OK_KEY);
                SystemProperties.TranslateData.Add(SYNC_DATA_KEY,"Synchronous data ");
                SystemProperties.TranslateData.Add(SELECT_KEY,"Select");
                SystemProperties.TranslateData.Add(ADDR_KEY,"Address");
                SystemProperties.TranslateData.Add(NAME_KEY,"Name");
                SystemProperties.TranslateData.Add(STATUS_KEY,"Status");
                // ALL_KEY's text is All_dll, but its English value is Select all, matching the
                // Chinese select-all wording.
                SystemProperties.TranslateData.Add(ALL_KEY,"Select all");
                SystemProperties.TranslateData.Add(DOWNLOAD_KEY,"Download");
                SystemProperties.TranslateData.Add(UPLOAD_KEY,"Upload");
                SystemProperties.TranslateData.Add(SYNC_DATA_COMPLETE_KEY,"Synchronous data completed");
                SystemProperties.TranslateData.Add(CONNECTING_KEY,"Connecting");
                SystemProperties.TranslateData.Add(SYNC_PARAMETER_KEY,"Synchronous parameter");
                SystemProperties.TranslateData.Add(SYNC_GROUP_KEY,"Synchronous group");
                SystemProperties.TranslateData.Add(COMPLETE_KEY,"Complete");
                SystemProperties.TranslateData.Add(SYNC_HK_KEY,"Synchronous hotkeys");
                SystemProperties.TranslateData.Add(SELECT_UPLOAD_DEVICE_KEY, "Please select upload device");
                SystemProperties.TranslateData.Add(SELECT_DOWNLOAD_DEVICE_KEY, "Please select download device");
                // These self-mapped keys display exactly their constant's text, so changing the
                // constant changes what English users see.
                SystemProperties.TranslateData.Add(SAVE_SUCCESS_KEY,SAVE_SUCCESS_KEY);
                SystemProperties.TranslateData.Add(REAR_ALL_PLU_KEY,REAR_ALL_PLU_KEY);
                SystemProperties.TranslateData.Add(DATA_CONVERT_FAIL_KEY,DATA_CONVERT_FAIL_KEY);
                SystemProperties.TranslateData.Add(WARN_KEY,WARN_KEY);
                SystemProperties.TranslateData.Add(INPUT_INT_KEY, "Please enter an integer");
                SystemProperties.TranslateData.Add(TICK_NONE_KEY,"Select none");
                SystemProperties.TranslateData.Add(MANUALSTOP_KEY,"Manual stop");
                SystemProperties.TranslateData.Add(FAIL_KEY,"Fail");
                SystemProperties.TranslateData.Add(DEVICEOFFLINE_KEY,"Device offline");
                SystemProperties.TranslateData.Add(FILENOTEXISTS_KEY,"File does not exists");
                SystemProperties.TranslateData.Add(DEVICEUNSUPPORT_KEY,"Device does not support");
                SystemProperties.TranslateData.Add(SELECTDEVICE_KEY, "Select device to synchronize!");
                // This last English entry matches the trailing comment on the constant's
                // declaration.
                SystemProperties.TranslateData.Add(UPLOADUNSUPPORTMUTIDEVICE_KEY, "Only allow single device to upload data!");
            }
        }
        #endregion
    }
}
