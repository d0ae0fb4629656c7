/*
 * Drives a client player process through the Me page, profile viewing and editing, the anchor
 * application, the real-name check, settings, feedback and sharing, and checks both the rendered
 * screen text and the server's records. Me, Editor and Anchor build the starting state in steps,
 * each one going further than the last: Me registers and opens the user panel, Editor opens the
 * profile editor from there, and Anchor sets up an approved anchor. Native plug-in calls show up
 * in the player's output as "native: Name(args)" lines. Picture answers a camera or gallery call
 * by writing a file at the path the call asked for and then sending Main.LoadPic, which is what
 * the plug-in would do. Direct changes to server records are made under the _server.Sync lock.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using ServerStandIn;
using Xunit;

// Profiles, pictures, anchor application, real name, settings, feedback, sharing,
// played against the server stand-in; the plug-in's camera is the test putting a file where it was asked for.
public class ProfileTests : ServerTests
{
    // A registered phone on its Me page.
    private PlayerProcess Me(string phone)
    {
        PlayerProcess player = Players.Register(_server, phone);
        player.Do("click btnSelfCenter");
        player.WaitScreen("UserPanel");
        return player;
    }

    // Its own profile's editor (nothing under review).
    private PlayerProcess Editor(string phone)
    {
        PlayerProcess player = Me(phone);
        player.Do("click btnSelf");
        player.Do("click btnEdit");
        player.WaitScreen("EditPanel");
        return player;
    }

    // An anchor (test code put its application under review, the operator passed it) on its anchor page.
    private PlayerProcess Anchor(string phone)
    {
        PlayerProcess player = Players.Register(_server, phone);
        // The state is set to WAITING by hand, so the approve command finds an application under
        // review without going through the application screens.
        lock (_server.Sync) Account(phone).UserState = (byte)E_USER_STATE.WAITING;
        _server.Command("approve " + Account(phone).UserId);
        player.WaitScreen("togOpenClose"); // the home page's no-disturb switch of anchors
        player.Do("click btnSelfCenter");
        player.Do("click btnBoZhu");
        player.WaitScreen("AnchorPanel");
        return player;
    }

    // The plug-in's camera (btnPai) or gallery (btnXiangCe): the picture where it was asked for, then Main.LoadPic.
    private static string Picture(PlayerProcess player, string source, int type)
    {
        player.Do("click " + source);
        // Which native call to wait for depends on the button: TakePhoto for btnPai, OpenGallery
        // for anything else.
        string[] args = Args(player.WaitFor(source == "btnPai" ? "native: TakePhoto(" : "native: OpenGallery("));
        // The third and fourth arguments are the folder and the file name. Put after
        // player.DataDir, they give the place where the client expects the picture.
        string path = args[2] + "/" + args[3];
        Write(player.DataDir + path);
        // The LoadPic message is the relative path, an underscore and the type. In these tests the
        // type is 5 for the editor's head, 4 for album pictures, 1 for the anchor application's
        // head, and 6 and 7 for the ID card's front and back.
        player.Do("send Main LoadPic " + path + "_" + type);
        // The name without extension is what the tests compare with the names the server saves and
        // the uploaded files they check.
        return Path.GetFileNameWithoutExtension(path);
    }

    private static string[] Args(string native)
    {
        // Takes the text after the first '(', drops the trailing ')' and splits on ", ". For
        // example, "native: TakePhoto(a, b, c, d)" gives a, b, c, d. An argument that itself
        // contains ", " would be split in two.
        return native.Substring(native.IndexOf('(') + 1).TrimEnd(')').Split(", ");
    }

    private static void Write(string file)
    {
        // The folder is created first because the plug-in's folder may not exist yet, and the
        // write would fail without it.
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // The content is four bytes, which is why the settings test expects a cache size of 4B
        // after writing one such file.
        File.WriteAllText(file, "jpeg");
    }

    private string Uploaded(int id, string file)
    {
        // The server keeps each user's uploads under FilesDir, in a folder named by the user id.
        return Path.Combine(_server.FilesDir, id.ToString(), file);
    }

    /// <summary>
    /// Clicks save, confirms the two-button dialog by sending TwoBtnSure, and then waits for the
    /// given centre tip. That tip may be a validation message or a success message.
    /// </summary>
    private static void Save(PlayerProcess player, string tip)
    {
        player.Do("click btnSave");
        player.WaitFor("native: ShowTwoBtnTipDialog(提示, 确定保存?, 确定)");
        player.Do("send Main TwoBtnSure");
        player.WaitFor("native: ShowCenterTips(" + tip + ")");
    }

    [Fact]
    public void OwnProfileShowsTheUser()
    {
        using (PlayerProcess player = Me("13900000001"))
        {
            int id = Account("13900000001").UserId;
            player.Do("click btnSelf");
            string screen = player.WaitScreen("UserInfoPanel");
            Assert.Contains("txtName \"用户" + id + "\"", screen);
            Assert.Contains("txtID \"" + id + "\"", screen);
            // The default birth date is the first of January 1990 (see the editor test), so the
            // age is just the year difference and never needs a birthday adjustment.
            Assert.Contains("txtAge \"" + (DateTime.Now.Year - 1990) + "\"", screen); // every account has a birth date
            Assert.Contains("btnEdit", screen);
            // The user's own profile has no call button, and with no pictures it has no btnPic.
            Assert.DoesNotContain("btnCall", screen);
            Assert.DoesNotContain("btnPic", screen);
        }
    }

    [Fact]
    public void AnotherUsersProfileShowsItsDataAndPictures()
    {
        int id;
        lock (_server.Sync)
        {
            // Takes the next user id and advances the counter, so this hand-made account gets an
            // id of its own.
            id = _server.NextUserId++;
            _server.AccountsById[id] = new Account { UserId = id, Name = "Bob", Head = "h", ImgInfo = "p1;p2", Born = "2000-05-06", Pos = "北京", Information = "hi" };
        }
        // The head and album files are written into the server's upload folder so the client has
        // something to download for them.
        foreach (string name in new[] { "h", "p1", "p2" }) Write(Uploaded(id, name + ".jpg"));
        using (PlayerProcess player = Players.Register(_server, "13900000002"))
        {
            Players.OpenProfile(player, id);
            string screen = player.Show();
            // Only the text from UserInfoPanel onward is checked, so that text from panels earlier
            // on the screen does not count.
            screen = screen.Substring(screen.IndexOf("UserInfoPanel"));
            Assert.Contains("txtName \"Bob\"", screen);
            // The age is the year difference, less one when the sixth of May has not yet come this
            // year.
            Assert.Contains("txtAge \"" + (DateTime.Now.Year - 2000 - (DateTime.Now < new DateTime(DateTime.Now.Year, 5, 6) ? 1 : 0)) + "\"", screen);
            Assert.Contains("txtHome \"北京\"", screen);
            Assert.Contains("txtTip \"hi\"", screen);
            Assert.Contains("btnCall", screen);
            Assert.DoesNotContain("btnEdit", screen);
            Assert.Equal(3, Regex.Matches(screen, "btnPic").Count); // head and album, one page each
            Assert.Equal(3, Regex.Matches(screen, "PageIndex.* \\[image\\]").Count); // a dot a page,
            Assert.Single(Regex.Matches(screen, "imgSel"));          // the first one selected
            foreach (string name in new[] { "h", "p1", "p2" })
            {
                // The client stores downloaded pictures under DataDir/UserInfo/<user id>/Pic.
                Players.WaitUntil(() => File.Exists(Path.Combine(player.DataDir, "UserInfo", id.ToString(), "Pic", name + ".jpg")), name + " downloaded");
            }
        }
    }

    [Fact]
    public void EditOpensWithTheCurrentData()
    {
        using (PlayerProcess player = Editor("13900000003"))
        {
            int id = Account("13900000003").UserId;
            string screen = player.Show();
            // The wait panel appears right after the click and is hidden later, which shows that
            // the editor loads its data before it opens.
            Assert.Matches(@"click btnEdit\nnative: ShowWaitPanel\(请稍等\)\n[\s\S]*HideWaitPanel", player.Output);
            Assert.Contains("inputName \"用户" + id + "\"", screen);
            Assert.Contains("txtBorn \"1990-01-01\"", screen);
            // A new account opens in the editor with the woman toggle on.
            Assert.Contains("ToggleWoman isOn=True", screen);
        }
    }

    [Fact]
    public void EditorTakesAHeadAndUpToFiveAlbumPictures()
    {
        using (PlayerProcess player = Editor("13900000004"))
        {
            player.Do("click btnHead");
            Picture(player, "btnPai", 5);
            // Alternates camera and gallery over the five album pictures.
            for (int i = 0; i < 5; i++)
            {
                player.Do("click btnAdd");
                Picture(player, i % 2 == 0 ? "btnPai" : "btnXiangCe", 4);
            }
            // A sixth btnAdd is refused with a tip saying there can be at most five album
            // pictures.
            Players.Tip(player, "btnAdd", "最多只能有5张相册图片");
            Assert.Equal(5, Regex.Matches(player.Show(), "btnDel ").Count);
            player.Do("click btnDel");
            Assert.Equal(4, Regex.Matches(player.Show(), "btnDel ").Count);
        }
    }

    [Fact]
    public void PickersFillBirthDateAndRegion()
    {
        using (PlayerProcess player = Editor("13900000005"))
        {
            player.Do("click btnBorn");
            player.Do("set dropYear 5");  // 1975
            player.Do("set dropMonth 1"); // February: 28 days
            // Day index 30 is past the end of February, so the date comes out as the 28th, as
            // checked below.
            player.Do("set dropDay 30");
            player.Do("click btnSure");
            player.Do("click btnPos");
            // Province index 1 gives 北京, as the assertion below shows.
            player.Do("set dropShen 1");
            player.Do("click btnSure");
            string screen = player.Show();
            Assert.Contains("txtBorn \"1975-02-28\"", screen);
            Assert.Contains("txtPos \"北京\"", screen);
            // Once both pickers are confirmed, no Choice panel is left on screen.
            Assert.DoesNotContain("Choice", screen);
        }
    }

    [Fact]
    public void SavedProfileWaitsForReviewThenApproveMakesItTheProfiles()
    {
        const string phone = "13900000006";
        using (PlayerProcess player = Editor(phone))
        {
            int id = Account(phone).UserId;
            // The checks run in order: an empty name or introduction is reported first, then a
            // missing head picture.
            Save(player, "名字和自我介绍不能为空!");
            player.Do("type inputInformation hello");
            Save(player, "没有选择用户头像");
            player.Do("click btnHead");
            string head = Picture(player, "btnPai", 5);
            player.Do("click btnAdd");
            string picture = Picture(player, "btnXiangCe", 4);
            player.Do("type inputName Alice");
            // Clicking man and then woman leaves woman selected, which is checked after approval.
            player.Do("click ToggleMan");
            player.Do("click ToggleWoman");
            player.Do("click btnPos");
            // Province index 2 gives 上海.
            player.Do("set dropShen 2");
            player.Do("click btnSure");
            Save(player, "上传成功,等待审核");
            Assert.Contains("native: ShowWaitPanel(上传中)", player.Output);
            Assert.True(File.Exists(Uploaded(id, head + ".jpg")) && File.Exists(Uploaded(id, picture + ".jpg")));
            // The save finishes on the client before the review entry has to be present, so the
            // test polls for it.
            Players.WaitUntil(() => { lock (_server.Sync) return _server.ProfileChecks.ContainsKey(id); }, "under review");
            Account account = Account(phone);
            // While the profile is under review, the account already holds the new region, but the
            // name stays the default until approval.
            lock (_server.Sync) Assert.Equal("0 上海 用户" + id, account.Sex + " " + account.Pos + " " + account.Name); // the name waits
            // Editing is refused while the last change is still under review.
            Players.Tip(player, "btnEdit", "上次修改信息正在审核中,审核结束后才可修改");

            Assert.Equal("approved " + id, _server.Command("approve " + id));
            player.Do("click btnEdit");
            string editor = player.WaitScreen("inputName \"Alice\"");
            Assert.Contains("ToggleMan isOn=False\n  ToggleWoman isOn=True", editor); // saved as a woman
            player.Do("back");
            player.Do("click btnSelf");
            string screen = player.WaitScreen("txtName \"Alice\"");
            Assert.Contains("txtHome \"上海\"", screen);
            Assert.Contains("txtTip \"hello\"", screen);
            Assert.Equal(2, Regex.Matches(screen, "btnPic").Count);
            lock (_server.Sync) Assert.Equal(head + "|" + picture, account.Head + "|" + account.ImgInfo);
        }
    }

    [Fact]
    public void AnchorApplicationIsUploadedThenApproved()
    {
        const string phone = "13900000007";
        using (PlayerProcess player = Me(phone))
        {
            int id = Account(phone).UserId;
            player.Do("click btnBoZhu");
            // Without the agreement toggle (togBecom) on, the become button only shows a tip.
            Players.Tip(player, "btnBecom", "请阅读并同意播主协议");
            player.Do("click btnBoZhu");
            player.Do("click togBecom");
            player.Do("click btnBecom");
            player.WaitScreen("AuditingPanel");
            Players.Tip(player, "btnUp", "请先拍摄头像和视频!");
            string blocked = Path.Combine(_server.FilesDir, id.ToString());
            File.WriteAllText(blocked, ""); // a file where the user's folder goes: the FTP server stores nothing for it
            player.Do("click btnHead");
            Picture(player, "btnPai", 1);
            player.Do("wait 1");
            // With a file in the place of the user's folder, the head upload gets no success tip.
            Assert.DoesNotContain("头像上传成功", player.Show() + player.Output);
            File.Delete(blocked);
            player.Do("click btnRecorder");
            string[] recorder = Args(player.WaitFor("native: RecorderVideo(")); // type, folder, data folder, file, check number
            // The video path is built from the second argument (the folder) and the fourth (the
            // file).
            string video = recorder[1] + "/" + recorder[3];
            Write(player.DataDir + video);
            Write(player.DataDir + recorder[1] + "/CheckPic.jpg"); // the plug-in's still of the video
            // The message is the video path, then "_2_", then the check number the recorder call
            // was given.
            player.Do("send Main VideoRecorderOver " + video + "_2_" + recorder[4]);
            player.WaitScreen("imgVideoPic [picture]");
            Players.Tip(player, "btnUp", "请先拍摄头像和视频!"); // the head never reached the server
            player.Do("click btnHead");
            string head = Picture(player, "btnPai", 1);
            player.WaitFor("native: ShowCenterTips(头像上传成功)");
            player.Do("click btnPlay");
            // Playback is asked for with the full path under DataDir.
            player.WaitFor("native: PlayVideo(" + player.DataDir + video + ")");
            player.Do("click btnFuZhi");
            player.WaitFor("native: FuZhiJianQieBan(客服QQ:800012345)");
            File.Delete(player.DataDir + video); // the video's upload fails: the wait panel closes
            player.Do("click btnUp");
            player.WaitFor("native: ShowWaitPanel(视频上传中)");
            player.WaitFor("native: HideWaitPanel()");
            player.WaitFor("native: ShowCenterTips(视频上传失败!)");
            Write(player.DataDir + video);
            player.Do("click btnUp");
            player.WaitFor("native: ShowWaitPanel(视频上传中)");
            // After a successful upload, the audit panel closes and the Me page's anchor entry
            // shows the under-review label.
            string screen = player.WaitScreen("txtBoZhuGo \"审核中(24小时内完成审核)\"");
            Assert.DoesNotContain("AuditingPanel", screen);
            // The server stores the video as Check.mp4 in the user's folder.
            Assert.True(File.Exists(Uploaded(id, head + ".jpg")) && File.Exists(Uploaded(id, "Check.mp4")));
            // The audit record keeps the head's file name and the check number from the recorder
            // call.
            lock (_server.Sync) Assert.Equal(head + "|" + recorder[4], _server.AnchorAudits[id].headUrl + "|" + _server.AnchorAudits[id].checkNum);
            Players.Tip(player, "btnBoZhu", "审核中,请耐心等待");

            _server.Command("approve " + id);
            // The Me page is reopened from home so that it shows the state after approval, where
            // the entry reads 进入.
            player.Do("click btnMain");
            player.WaitScreen("togOpenClose");
            player.Do("click btnSelfCenter");
            player.WaitScreen("txtBoZhuGo \"进入\"");
        }
    }

    [Fact]
    public void AnchorSetsItsPricePerMinute()
    {
        using (PlayerProcess player = Anchor("13900000008"))
        {
            player.Do("set sliderMoney 15");
            // The slider value is shown divided by ten and stored multiplied by ten: 15 shows as
            // "1.5" and is saved as 150.
            Assert.Contains("txtMoneyTime \"1.5\"", player.Show());
            player.Do("click AnchorPanel/btnSure");
            player.WaitFor("native: ShowWaitPanel(请稍等)");
            player.WaitFor("native: ShowCenterTips(修改成功)");
            player.WaitFor("native: HideWaitPanel()");
            Assert.Equal(150, Account("13900000008").ChargeStandard);
        }
    }

    [Fact]
    public void RealNameIsCheckedUploadedThenApproved()
    {
        const string phone = "13900000009";
        using (PlayerProcess player = Anchor(phone))
        {
            int id = Account(phone).UserId;
            player.Do("click btnShiMin");
            player.WaitScreen("RealNamePanel");
            // An empty form gets the generic tip before any field-specific check runs.
            Players.Tip(player, "btnSure", "请填写正确信息");
            player.Do("type inputName 张三");
            player.Do("type inputNum 11010519900101123");
            // The birth picker is opened and confirmed unchanged. Its value ends up in the stored
            // record below.
            player.Do("click btnBorn");
            player.Do("click btnSure");
            // A 17-character ID number is rejected with the tip that it must be 18 characters. The
            // next line supplies 18 characters, ending in X.
            Players.Tip(player, "btnSure", "身份证号应为18位");
            player.Do("type inputNum 11010519900101123X");
            Players.Tip(player, "btnSure", "请上传手持身份证照片");
            player.Do("click btnFront");
            Picture(player, "btnPai", 6);
            player.Do("click btnBack");
            Picture(player, "btnXiangCe", 7);
            player.Do("click btnSure");
            player.WaitFor("native: ShowWaitPanel(提交中)");
            player.WaitFor("native: ShowCenterTips(上传成功,请耐心等待审核结果)");
            Assert.DoesNotContain("RealNamePanel", player.Show());
            Assert.True(File.Exists(Uploaded(id, "front.jpg")) && File.Exists(Uploaded(id, "back.jpg")));
            // The record stores the ID number, and separately the birth date and the two picture
            // names joined with ';'.
            lock (_server.Sync) Assert.Equal("11010519900101123X 1970-01-01;front;back", _server.RealNames[id].idCode + " " + _server.RealNames[id].idCodePic);
            Players.Tip(player, "btnShiMin", "审核中,请耐心等候");

            _server.Command("approve " + id);
            // The test keeps clicking the button until the output shows the approved text, because
            // the approval reaches the client at some later point.
            Players.WaitUntil(() => { player.Do("click btnShiMin"); player.Do("wait 0.1"); return player.Output.Contains("(已审核通过,可进行提现)"); }, "passed");
        }
    }

    [Fact]
    public void SettingsChangeTheMarksAndClearTheCache()
    {
        const string phone = "13900000010";
        using (PlayerProcess player = Me(phone))
        {
            // A four-byte file in the picture cache makes the cache size 4B.
            Write(Path.Combine(player.DataDir, "UserInfo", "1", "Pic", "x.jpg"));
            player.Do("click btnSetting");
            string screen = player.WaitScreen("SetPanel");
            Assert.Contains("VersionNUM \"版本号：1.1.5\"", screen);
            Assert.Contains("txtCache \"清理缓存(4B)\"", screen);
            Assert.Contains("togNoDisturb isOn=False", screen);
            Assert.Contains("togCall isOn=True", screen);
            // Each click flips one bit of UserSet: 1 for no-disturb, 16 for togCall and 32 for
            // togMsg. So the value goes 0, 1, 17, 49, then back to 33.
            foreach ((string toggle, int marks) in new[] { ("togNoDisturb", 1), ("togCall", 17), ("togMsg", 49), ("togCall", 33) })
            {
                player.Do("click " + toggle);
                Players.WaitUntil(() => Account(phone).UserSet == marks, toggle);
            }
            player.Do("click btnCacheCleaner");
            player.WaitFor("native: ShowTwoBtnTipDialog(提示, 确定清理缓存吗?, 确定)");
            player.Do("send Main TwoBtnSure");
            // Clearing the cache deletes the picture, so the size drops to 0B.
            player.WaitScreen("txtCache \"清理缓存(0B)\"");
            Players.Tip(player, "btnIndividual", "待开放");
            Players.Tip(player, "btnScore", "待开放");
        }
    }

    [Fact]
    public void FeedbackIsCheckedThenSent()
    {
        using (PlayerProcess player = Me("13900000011"))
        {
            player.Do("click btnOpinion");
            Players.Tip(player, "btnSubmit", "请输入内容");
            // 201 characters is over the limit.
            player.Do("type InputContent " + new string('好', 201));
            Players.Tip(player, "btnSubmit", "字数超过限制");
            player.Do("type InputContent 很好用");
            player.Do("click btnSubmit");
            Players.WaitUntil(() => { lock (_server.Sync) return _server.Feedbacks.Count == 1 && _server.Feedbacks[0].Value == "很好用"; }, "feedback");
            Assert.DoesNotContain("FeedBackPanel", player.Show());
        }
    }

    [Fact]
    public void ShareShowsTheCountsAndCallsThePlugIn()
    {
        const string phone = "13900000012";
        // The counts are changed after registration, and the process is then restarted, so the
        // client loads them when it starts again.
        PlayerProcess first = Players.Register(_server, phone);
        lock (_server.Sync)
        {
            Account(phone).ShareNum = 3;
            Account(phone).ShareTotalReward = 900;
        }
        using (PlayerProcess player = Players.Restart(first))
        {
            player.Do("click btnSelfCenter");
            player.Do("click btnShare");
            string screen = player.WaitScreen("SharePanel");
            Assert.Contains("txtNum \"3\"", screen);
            // The reward is stored in hundredths: 900 is shown as "9.00".
            Assert.Contains("txtMoney \"9.00\"", screen);
            player.Do("click SharePanel/btnShare");
            // The share link carries the user's id.
            player.WaitFor("native: ShareWebUrl(http://share.example/Share/img.asp?id=" + Account(phone).UserId + ")");
            player.Do("send Main ShareSuccess");
            player.WaitFor("native: ShowCenterTips(分享成功)");
            player.Do("send Main ShareFail");
            player.WaitFor("native: ShowCenterTips(分享失败)");
            string[] tips = { "受邀好友成功注册,每成功注册一位即可获得3元现金奖励", "受邀好友每消费一笔,即可获得5％的提成奖励", "受邀好友认证成为Talk king后,每收入一笔,即可获得5％的提成奖励" };
            for (int i = 0; i < tips.Length; i++)
            {
                player.Do("click btnTips" + (i + 1));
                player.WaitFor("native: ShowOneBtnTipDialog(提示, " + tips[i] + ", 确定)");
                player.Do("send Main OneBtnSure");
            }
        }
    }

    [Fact]
    public void SharePayoutNeeds300YuanAndEveryField()
    {
        const string phone = "13900000013";
        using (PlayerProcess player = Me(phone))
        {
            player.Do("click btnShare");
            player.Do("click btnReward");
            // With no reward, the payout button only shows the 300 threshold tip.
            Players.Tip(player, "btnGet", "奖励金额达到300元以上才可提现");
            int id = Account(phone).UserId;
            // Each share command adds 200 to the reward, so two of them give 400.00.
            Assert.Equal("shared " + id, _server.Command("share " + id + " 200")); // two friends joined through the link
            Assert.Equal("shared " + id, _server.Command("share " + id + " 200"));
            player.WaitScreen("txtReward \"400.00\"");
            player.Do("click btnGet");
            player.Do("type inputName 张三");
            player.Do("type inputBank 工商银行");
            player.Do("type inputBankCard 6222020000000000");
            // The phone field is still empty, so every-field tip appears.
            Players.Tip(player, "btnSure", "请填入所有信息");
            player.Do("type inputNumberPhone " + phone);
            player.Do("click btnSure");
            player.WaitFor("native: ShowTwoBtnTipDialog(提示, 确定信息正确？, 提交审核)");
            player.Do("send Main TwoBtnSure");
            player.WaitFor("native: ShowWaitPanel(请稍等)");
            player.WaitFor("native: ShowCenterTips(提交成功,请耐心等待)");
            player.WaitFor("native: HideWaitPanel()");
            // After submitting, the payable reward drops to zero.
            player.WaitScreen("txtReward \"0.00\"");
            player.Do("click ShareRewardPanel/btnClose");
            player.Do("click UserPanel/btnShare");
            player.WaitScreen("SharePanel\n  txtNum \"2\"\n  txtMoney \"400.00\""); // the total stays
            // The payout amount is stored in hundredths: 400.00 is recorded as 40000, together
            // with the card number that was typed.
            lock (_server.Sync) Assert.Equal(40000 + " 6222020000000000", _server.SharePayouts[0].Key + " " + _server.SharePayouts[0].Value.bankID);
        }
    }
}
