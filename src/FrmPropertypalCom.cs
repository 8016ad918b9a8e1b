/*
 * Scrapes a property listing site through a browser wrapper, collects agent name, phone and
 * address as leads, shows them in a grid, keeps them in JSON files beside the program and exports
 * them as CSV. BtnProses_Click resets the session and calls StartProcessing. StartProcessing locks
 * the controls, starts the save timers and launches GetDetail, which ends in StopProcessing.
 * GetDetail first walks the category's list pages to fill Targets up to TargetLimit, then opens
 * each target not yet in ListIds, filtering its lead through IsKept. Every step shares Session,
 * and its IsProcessing and IsStopScroll flags stop both loops. Wait paces each request by polling
 * TimerWaiting until its Tick stops it.
 */
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using Entity.Model;
using Mapster;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Obsalin.Shared;
using Sunny.UI;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Z.ExtensionMethods;

namespace Obsalin
{
    public partial class FrmPropertypalCom : FrmWithCallBack
    {
        /// <summary>
        /// Holds all run state (targets, visited URLs, results, counters, flags, settings), and
        /// SaveSession serializes it whole so a run can be resumed after a restart.
        /// </summary>
        public AppSession Session { get; }

        /// <summary>
        /// Kept without a trailing slash so GetDetail can append "/" plus the category without
        /// producing a double slash.
        /// </summary>
        private readonly string SiteUrl;

        private readonly Browser Browser = new Browser();

        /// <summary>
        /// Only Wait draws from this, to pick each delay length.
        /// </summary>
        private readonly Random Random = new Random();

        public FrmPropertypalCom(AppSession session, string siteUrl)
        {
            InitializeComponent();
            Session = session;
            // TrimEnd removes every trailing '/', not just one, so a base ending in "//" is
            // trimmed completely too.
            SiteUrl = siteUrl.TrimEnd('/');
        }
        public static string f3159ff08e6fef604e5ba160f0747f10() => "p34e069c572a8ed326503aa477434a5d";
        public static string c5501a8ba31f2b6be6f36bf7a0d2ca9a() => "e2c0c34a31d8080418d439687e2ea9f8";
        public static string ff3c9c63811ef883ac73169b34b70354() => "e888026c7c83c1bcafd5e8b3ad5f77aa";
        public static string d5f10d42dfceea4d04ccce2110726b7a() => "p3a4d4f6c3f30ec32da64caed31epdca";
        public static string p80ee6d25a0c6dc50aabec48ee3p37a7() => "pafdfbe5f9dppb5ba6194c16a299a28e";
        public static string pb57a6eb9db12debcp2982cdap5p5p16() => "pbe4327eb2b6aa1dffae34ef047p66d1";
        public static string p42ppf2d8b944b6942a372445p26f6cc() => "pcpb5c81b6b8eeed3p52c05b1fa33b60";
        public static string p2cf6450911241414663ff46ef9faf2e() => "c5d23f531960b95ecc332c030c2efecd";
        public static string p7c6c7d03406466932dc6d7adcp5b532() => "db6bcbdcff3fce354013f9906751afc3";
        public static string pb21256pp035875efcpf0bpe4c2d2323() => "p7dd126b483a85ba1ba8pep735febec4";
        public static string pcc67be04400b7e4p7pc63f6p6bp03ff() => "p3bbd0d0pc8f23ep3cd77a4fp818b8f0";
        public static string pf1e574fb8bp1971ae1e97c49adp6f96() => "pab610f7d0789p17ee6pfe77d47a6e3c";
        public static string acf4d9e7371add655efebfc17bd3f0c6() => "p59247f449e639b343ep7aeea5c9p528";
        public static string pca89563fe438e5pa28p5665p2f8ap79() => "pcf58cdpced96b4dc6d3p90f32dpcpbp";
        public static string b328de8a350c8fa8784be440712998e0() => "pp3e6fb89337p3p03f9de802e0e86ap2";
        public static string p34c336306f69ad4b00d98aa2dp1a437() => "p99p1cb9cf5784d89b55f6e7epacfc99";
        public static string pc19c12c255cp8p92eb1a74278d4a684() => "p7a4a275ebf5c7012e665ef34cd1723b";
        public static string p44b3d0pcd4302baa599630pp4a3b322() => "e71f8e48c712de51299fd5f17a65f8b5";
        public static string p3fp3cbaec239ac77fc0bc9p0bd10d82() => "pde1cd27aec4p4pd730d822748273f98";
        public static string d495bc0d953772f2f644326beb68593f() => "ff86a0f23ad1847cac63a16f4f5d2b70";
        public static string pf97fe6d5f36c7f158568859pe65dbd5() => "p2508pp2af7f83645cppec668cp3ed85";
        public static string pp0f6f823fbpec1e03c29036c9863ee2() => "d64498da1a74473286d665c18b95e2a3";
        public static string pfad6cbe00fbd5pfc42c9e3366220222() => "p33129c38p10ac393dbpd71523bdbbce";
        public static string pb2b25ee0a2fe6180992fd2dd40129p0() => "c14955556abbc8c9070cfde7726609e5";
        public static string d8aaa3b885bd2825711aa57631b1747f() => "p3pef2b04af04fca0f32a9p772fac376";
        public static string y391fb617b1yb83a8y361ae9d49374c5() => "ae09f72d07b9373ce5f6e1ee0722c462";
        public static string y216y820e886b4593cb292y15y0ac553() => "ydbcy29ya1c9b223fe050e0d0a6ff0b1";
        public static string y950b4yc24dd6479e80ecyy6f3f778d2() => "c61fb6d9d5834c28e9d1f9a655074926";
        public static string b945945937800946a3c9851acc1fd0ea() => "d7b87e17e750408d844d20dccc77da27";
        public static string y59d1e4e5f2d1yaa2y4c4y18b738d86e() => "y109bf5a3dc25b97ba2c5y220162a1f0";
        public static string y83f6f57f244dyb3e8be59f972077904() => "ff4eea7685f38a7554bdf1f2090be1be";
        public static string y0yd68b3ffee9e700b84d9ed3b492983() => "yb49b304cd50d4e3511ac09y435ec4f9";
        public static string y5y13b87dc1ee0d523d77601824b0ce6() => "ydy1c425eb2aefd31y222bceee92f488";
        public static string c826b469c13bd15add9aa4365d7234d8() => "y9d767fa4e1yb9d89c4312e91130da09";
        public static string yy4e14364y865266184c98y60a68948f() => "fd3a14ad2b3acd0006022627d422d57a";
        public static string bf16dd066d825c6d2d6c60ce00e0cbb2() => "y7b6ccy506153c5yae056y8dbebd509c";
        public static string a57798ecd4becb92b14f526077dec62c() => "y89ef9a27d7e6b1ab1fyf3cd3d189yc7";
        public static string f68a1758db3dedee54d188f8da56611a() => "b786b56f3526b28314789b1b1ae53df7";
        public static string y0b25ff4b2ee1ded04e6c285e0436e00() => "ffe93eefb9eb91ac87437be29e1e7af2";
        public static string y13001ad0y2d129639f0674de3714b6e() => "y35d5y969y336092248yc962y83d2958";
        public static string ybb42d0b0de11eya36c97c255f76ebaf() => "ycd5y4a8feeaa87ef03a425477e7afd9";
        public static string ycde036e9e86y7y43067659c5cy7f898() => "y08c8b99970a071b7edd42312cby8c75";
        public static string e680cacc03121f350b6a972195d28da3() => "yya4d2f32f43866f5e273d5f7d84b16a";
        public static string y52f9572ye9289c7628e972efb66c40a() => "y5d9df0da3091bd3e4a479f367e9f555";
        public static string e22ae947e549b929c11a352018b635c6() => "ya60f7f1aa662a1df8ebcdy1325ed560";
        public static string yf03862ae47abby0d4d4yba0f6c3d2e4() => "y64ee04c1fcf68b4e718be4ea110a7e4";
        public static string yf1fc456f1e749b67bc6317a05817111() => "y372fc5b37ed83a7a675b135ey9dbcb3";
        public static string c19930fcdd1fa58d133b6232960af612() => "aa182bf26b2889bef78a3698102b670c";
        public static string yyaby1d9fybcf5yd9f781bf80a92a1b5() => "y9922yf7efc02a8c1321b66ey6844yf8";
        public static string e57a48794ae3fa244275c31bc21084ba() => "y9352fa5d252f7eed4bayc3bdcbc64a6";
        public static string yc8yf9y745308f76dyaeabba4d9c9c9y() => "yy0c580f81y8f084a6a0bdc16cc72ye6";
        public static string y9659e74yaydfb2ed8aee486cdcd3c02() => "f2d8820a5cffc405f0ad29fbcdced993";
        public static string fdaf33ae4b04dffb0f9bd34139c741ed() => "y83c7569336026b9b00b06ycd3df119y";
        public static string yy3cb0ye8513af9e42fe990b51750b79() => "bfd2d708000304cdb87a0cc6e1b6eddf";
        public static string y98e84a06bfa82dfacb737128a296088() => "f253ab3a088d9596d7c01784791fe2cf";
        public static string y9adb2224a5514bfbf96dcd6e1cd621y() => "yee9cddc97ece866by50997057e78b70";
        public static string f39d77c0b155551fd10f975b1d410d7b() => "y771cac0d1abafecb9ed75y7f7ec7104";
        public static string y0e047y1dd31yefdy12bcf2b1ef3b69f() => "e171fa075cb98136bb2dabf48755026f";
        public static string ccdaf84cba9b3f54b38e9d175c4210c8() => "c78b955bffb8f440ac21989b25ed6f98";
        public static string y55f171dfyd03025967y501yeya4y62e() => "yc707cc0y3da16df3bby57b072dd8c5f";
        public static string y4ac172e278y52cfb8c75b945yy1e4y0() => "y035fy29d5ya2yfc420020f8b150cc99";
        public static string y156c938ffy552da2abf8db09245db56() => "e61837b81b15535f0a23249989201971";
        private void StartProcessing()
        {
            // Continue is hidden as soon as a run starts, whether it is new or resumed.
            BtnContinue.Visible = false;
            // The run starts only when LastProcess equals the result of the same call that
            // BtnProses_Click stores; on a resume, LastProcess comes from the loaded JSON, and
            // otherwise nothing but the Continue button changes.
            if (Session.LastProcess == Module1.SERT("", 1661755171))
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;
                // GetDetail checks IsProcessing before and after each detail wait; IsStopScroll is
                // set here but reset by GetDetail when the list phase has to run.
                Session.IsProcessing = true;
                Session.IsStopScroll = true;
                BtnProses.Text = BaseConfig<CT>.Current.Stop;
                BtnProses.Enabled = true;
                // Both timers save periodically during the run (settings only, then the whole
                // session) and are disabled again by StopProcessing.
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;
                // GetDetail is async void, so this returns at its first await and scraping
                // continues on the UI thread through continuations.
                GetDetail();
            }
        }
        public static string cbe0a0ce2fbedf3021e9c918b720490f() => "yef5bybfa2f59d0057eyd58f8e44d464";
        public static string y0dab1440e3y75995a3fee04269439b3() => "c16e68e38e0af729d1a8f98b6a3289d3";
        public static string y2b01c3bb6afc2f238a3122y6e2ef634() => "ffb2b0a09a653db8c88417b7af5d2604";
        public static string ycc8774350ybyc5da812c72d2f02e437() => "yy6febyf7ff01063317c12db78c1416c";
        public static string ad623cd465d4681830d9b67853390d12() => "y5y7a8b8e7aa3f4a85894c60b9b7af8b";
        public static string cf84c50ff91fc951c7bf666752bb19d2() => "y170b60712y812b8c765687e4bd05426";
        public static string e3ef87184b60319395cf335df5beb24a() => "ybfy1cda88863e283967ee5d76fe99a9";
        public static string d899df8cd5a995994076276a10cb9110() => "y89376d14c936bac5d9711c3cdd9dcyy";
        public static string eb120f1060492708b378a91c6effdd89() => "e082d3afd94fe60e0c98e773a81b8725";
        public static string yy61a5ed41b6c61da654feyc25a09622() => "yba14682b7f394c3a7cy9d0ba828dd7c";
        private void StopWaiting()
        {
            // Stopping the timer clears its Enabled flag, which is what ends Wait's polling loop.
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }
        public static string fe196e9f49419c60a1c2f6946cd3c134() => "y50dedbyb8ddaf3cba445036ec504135";
        public static string f6d1fb1ab78379b6cd8ca0f04243245d() => "c5d11017c9bbf298a48458cb85549e3a";
        public static string cd0096812765d1c2eda0eda4bb33d002() => "y0a4dyc4900fd907b736bda0y9yf69e2";
        public static string y1c23d555f47b1412218cfce19yde82f() => "y859y227bf216d19cab0d112y25y57y0";
        public static string c77056e4cca883598e4051c19a199b09() => "a45f505d3ac25b6a1c501a0311f9104e";
        public static string c27e5ca654dc7e223b1b2515f91ea4b6() => "d39bdbd6cbd2eed6b14fdbc14e4f745d";
        public static string bcacc419b04f8b04f09dd415c5c7b305() => "yd14283c3cf57b31d063cf83caf75f4a";
        public static string y020331ddb2yce6c7a4750y049yf9007() => "ydcd3c1y7ffyf5bd3fdc7b28aee9fa6d";
        public static string f6757d61ad6c2546a3a7dd2f22beef35() => "y0e55058c0cy6e00yaf69b1f095d986d";
        public static string y26ec742y8092f225ea25c43ac3ec90y() => "y8641e48yeydca46352a63bf8e2b75d6";
        public static string eebb4c4e91bbe7cfb9b6d46b1eca60d2() => "yb32b3159d7131yebb87c91732yf88fe";
        public static string b29478603ad2fd65bb6735f82b39fa93() => "aab3a58e4c2534b768b09de165eab61c";
        public static string c3d90dcf4159f240c48f01ed5a67967f() => "y38e013da9cf1f459d47ab77c078a7d8";
        public static string y39b4fdd448334eb2yb0ae5143c9524b() => "d2b7a257fa79e1d15e2bba97b1ccf4e1";
        public static string y8803f6bby54daee036b71cy6f62744f() => "yef8d9a1974yba741a012e04ayca688c";
        public static string e1a60c8cf8257a0c4f5aee5c732789ec() => "yb02caa4a8y19107054ec8435be5dbc9";
        public static string y2ecyc983e2dfb617be5abye41695da9() => "ybf981afyd9b3bf13165449388ybfee9";
        public static string a6de3aa157b6274b39ae2e810e43bb36() => "y661cc1dyd88ye648424ydcy49fc2ece";
        public static string ac441f83a41ca594d57d06ac282b3be4() => "dee7066fbe61c8c6e3820c739de3e884";
        public static string y72f583b27y1aecfaec8b426b94ebybf() => "e4928d2ded9519af7754c7fc0e6043ed";
        private void InitFilterUrls()
        {
            // With a null or empty FilterUrls, no URL filter is installed.
            if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
                // StringSplitOptions.None keeps empty entries, so doubled separators pass empty
                // patterns on to the browser.
                var find = Session.Cfg.FilterUrls.Split(new[] { Module1.SERT("Ꟙ", 318941092) }, StringSplitOptions.None);
                // The patterns apply to every resource context, not just documents.
                Browser.InitFilterUrl(find, CoreWebView2WebResourceContext.All);
            }
        }
        public static string f08fa5606fb8239212b2d6da1c697472() => "y09037ddy42ebd124f5848e540caf8f7";
        public static string y49319d26d2f9d4062e66byy04y37590() => "yb07f8687by2c854d58ea6ydyd8a4yb8";
        public static string d63aee872afda9aaaee70504bca81f6f() => "y129cbcyfc148e4yy8461a5bdy28ccye";
        public static string aff8b4136da7e0ac5b9399f822af2324() => "y281882b5c26939aaae1833de11ycd5y";
        private void StopProcessing()
        {
            // IsStopScroll ends the list-page loop and IsProcessing false makes the detail loop
            // return at its next check; GetDetail then skips its own StopProcessing call.
            Session.IsStopScroll = true;
            Session.IsProcessing = false;
            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;
            BtnProses.Text = BaseConfig<CT>.Current.Start;
            BtnProses.Enabled = true;
            Progres.Visible = false;
            // Export is offered only when the grid has at least one lead.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;
            // LastUpdate is stored in UTC and the whole session is saved so a stopped run can be
            // continued later.
            Session.LastUpdate = DateTime.UtcNow;
            SaveSession(false);
        }
        private void StepProgress()
        {
            // Maximum is the target count set in GetDetail, and the value starts at the number
            // already visited, so each step adds one finished target.
            Progres.Value++;
        }
        private void FrmPropertypalCom_Load(object sender, EventArgs e)
        {
            // Files are named after Session.Code in the program folder; a code "abc" gives
            // abc.json for the session and abc.setting.json for the settings.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Session.Code);
            if (File.Exists(path + ".json"))
                JsonConvert.PopulateObject(File.ReadAllText(path + ".json"), Session);
            if (File.Exists(path + ".setting.json"))
                JsonConvert.PopulateObject(File.ReadAllText(path + ".setting.json"), Session.Cfg);
            // Forced false because timerSaveToDb writes the session while a run is active, so the
            // saved file can hold IsProcessing = true.
            Session.IsProcessing = false;
            // Restores previous results into the grid without touching Session.Results.
            foreach (var lead in Session.Results)
                Result.Datas.Add(lead);
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            // Continue appears when any target has not been visited; for example, 10 targets with
            // 7 URLs in ListIds show it.
            BtnContinue.Visible = Session.Targets.Any(t => !Session.ListIds.Contains(t.Url));
            BtnProses.Text = BaseConfig<CT>.Current.Start;
            LimitResults.Text = Session.TargetLimit.ToString();
            InitFilterUrls();
        }
        private void BtnProses_Click(object sender, EventArgs e)
        {
            // The same button acts as Stop while a run is active.
            if (Session.IsProcessing)
            {
                StopProcessing();
                return;
            }
            Session.Category = Category.Text;
            // Empty or non-numeric text makes Convert.ToInt32 throw before any state is reset.
            Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
            // A new run discards the collected targets, visited URLs, results and counters, so
            // GetDetail starts with the list phase.
            Session.Targets.Clear();
            Session.Results.Clear();
            Session.ListIds.Clear();
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
            Result.Datas.Clear();
            // Page 1 builds a URL without a "page-" segment; later pages add "page-N/".
            Session.Page = 1;
            Session.IsStopScroll = false;
            // Stored so that StartProcessing's comparison passes for this new run.
            Session.LastProcess = Module1.SERT("", 1661755171);
            StartProcessing();
        }
        private void BtnContinue_Click(object sender, EventArgs e)
        {
            // Resuming clears nothing: GetDetail skips the list phase when Targets is non-empty
            // and skips URLs already in ListIds.
            StartProcessing();
        }
        private void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            // The dialog's change handlers write into Session.Cfg as the user edits; anything but OK puts it back.
            var cfg = Session.Cfg.Adapt<AppSettings>();
            // The dialog receives the whole session and edits Session.Cfg directly.
            using (var frm = new FrmPropertypalComSetting(Session))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // The filter is rebuilt from the possibly changed FilterUrls, and then only
                    // the settings file is rewritten.
                    InitFilterUrls();
                    SaveSession(true);
                }
                else
                    cfg.Adapt(Session.Cfg);
            }
        }
        /// <summary>
        /// Reads the list pages when the session has no targets yet, then each target not in ListIds; ends in StopProcessing().
        /// </summary>
        private async void GetDetail()
        {
            try
            {
                var cfg = Session.Cfg;
                // The list phase runs only when no targets exist, so a resumed run with targets
                // goes straight to the detail pages.
                if (Session.Targets.Count == 0)
                {
                    Session.IsStopScroll = false;
                    while (!Session.IsStopScroll)
                    {
                        // Every list-page load is preceded by a random pause of between
                        // IntervalListMin and IntervalListMax seconds.
                        await Wait(cfg.IntervalListMin, cfg.IntervalListMax);
                        // For page 3 of category "c" the URL is SiteUrl + "/c/page-3/"; for page 1
                        // it is SiteUrl + "/c/".
                        var doc = await Browser.Open(SiteUrl + "/" + Session.Category + "/" + (Session.Page > 1 ? "page-" + Session.Page + "/" : ""));
                        // A null document yields no items, and Take caps the number added; for
                        // example, with a limit of 50 and 45 collected, at most 5 of a page's
                        // listings are taken.
                        foreach (var item in (doc?.QuerySelectorAll("li.listing") ?? Enumerable.Empty<IElement>()).Take(Session.TargetLimit - Session.Targets.Count))
                        {
                            // An item without an anchor throws here, and the outer catch logs the
                            // error before the run stops.
                            var link = item.QuerySelector<IHtmlAnchorElement>("a");
                            Session.Targets.Add(new DataList { Name = link.TextContent.Trim(), Url = link.Href, Location = item.QuerySelector(".location")?.TextContent.Trim() });
                        }
                        // Paging ends when the limit is reached or when the page has no rel=next
                        // link, which includes a null document.
                        if (Session.Targets.Count >= Session.TargetLimit || doc?.QuerySelector("a[rel=next]") == null)
                            Session.IsStopScroll = true;
                        else
                        {
                            // Between pages this extra pause adds to the list pause at the top of
                            // the loop, so each page change waits twice.
                            await Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax);
                            Session.Page++;
                        }
                    }
                }
                // On a resume the bar starts at the number of targets already visited.
                Progres.Maximum = Session.Targets.Count;
                Progres.Value = Session.Targets.Count(t => Session.ListIds.Contains(t.Url));
                // ToList takes a snapshot, so adding to ListIds inside the loop does not disturb
                // the enumeration.
                foreach (var target in Session.Targets.Where(t => !Session.ListIds.Contains(t.Url)).ToList())
                {
                    // IsProcessing is checked on both sides of the wait, so a Stop pressed during
                    // a pause ends the loop before another page is opened.
                    if (!Session.IsProcessing)
                        return;
                    await Wait(cfg.IntervalDetailMin, cfg.IntervalDetailMax);
                    if (!Session.IsProcessing)
                        return;
                    var doc = await Browser.Open(target.Url);
                    // A page that fails to load gives a null lead, which is counted as ignored and
                    // still marked visited, so it is not retried on Continue.
                    var lead = doc == null ? null : new Lead
                    {
                        Name = doc.QuerySelector(".agent")?.TextContent.Trim() ?? "",
                        Phone = doc.QuerySelector("a[href^='tel:']")?.GetAttribute("href").Substring(4).Replace(" ", "") ?? "",
                        Address = doc.QuerySelector(".address")?.TextContent.Trim() ?? "",
                        Url = target.Url
                    };
                    // IsKept can rewrite lead.Phone, so the stored lead carries the reformatted
                    // number.
                    if (lead != null && IsKept(lead))
                    {
                        Session.Results.Add(lead);
                        Result.Datas.Add(lead);
                        Session.JmlInsert++;
                    }
                    else
                        Session.JmlIgnored++;
                    // Every target is marked visited whether it was kept or ignored.
                    Session.ListIds.Add(target.Url);
                    StepProgress();
                }
            } catch (Exception ex)
            {
                // Any exception ends the loop; it is only logged, and the code below still tidies
                // up.
                App.Debug(ex.Message, "GetDetail()");
            }
            // If Stop was pressed, StopProcessing has already run and IsProcessing is false, so it
            // is not run twice.
            if (Session.IsProcessing)
                StopProcessing();
        }
        /// <summary>
        /// Rewrites a locally written phone with the international prefix of PhoneFormat, then applies the phone filters.
        /// </summary>
        private bool IsKept(Lead lead)
        {
            var cfg = Session.Cfg;
            if (!string.IsNullOrEmpty(cfg.PhoneFormat))
            {
                // For a format "0xxxxxxxxxx|+44x" the text between "xxxxxxxxx|" and the next "x"
                // is "+44".
                string prefix = cfg.PhoneFormat.GetBetween("xxxxxxxxx|", "x");
                // Everything before the first 'x' is the local prefix; in the same example that is
                // "0", so "0281234" becomes "+44281234".
                string local = cfg.PhoneFormat.Left(cfg.PhoneFormat.IndexOf('x'));
                if (local != "" && lead.Phone.StartsWith(local))
                    lead.Phone = prefix + lead.Phone.Substring(local.Length);
                // Each comma-separated initial is tested after the prefix; initials "7,28" with
                // prefix "+44" keep "+447…" and "+4428…" and reject the others. This filter only
                // runs when PhoneFormat is set.
                if (!string.IsNullOrEmpty(cfg.FilterPhoneInitial) && !cfg.FilterPhoneInitial.Split(',').Any(i => lead.Phone.StartsWith(prefix + i)))
                    return false;
            }
            // An empty phone rejects the lead only when IsSaveOnlyHasPhone is on.
            return !cfg.IsSaveOnlyHasPhone || lead.Phone != "";
        }
        /// <summary>
        /// Waits a random whole number of seconds between min and max, until TimerWaiting's Tick ends it.
        /// </summary>
        private async Task Wait(int min, int max)
        {
            // Random.Next excludes its upper bound, so max + 1 makes max reachable; min 3 and max
            // 5 give 3, 4 or 5 seconds. A max more than one below min throws.
            int seconds = Random.Next(min, max + 1);
            // A zero or negative draw skips the wait entirely, leaving the label and timer
            // untouched.
            if (seconds <= 0)
                return;
            Waiting.Text = $"{seconds} {BaseConfig<CT>.Current.Seconds}";
            Waiting.Visible = true;
            // The timer fires once after the whole delay, and its Tick handler stops it.
            TimerWaiting.Interval = seconds * 1000;
            TimerWaiting.Start();
            // Polling every 100 ms keeps the form responsive, and the wait ends within about 100
            // ms of the timer stopping.
            while (TimerWaiting.Enabled)
                await Task.Delay(100);
        }
        private void TimerWaiting_Tick(object sender, EventArgs e)
        {
            StopWaiting();
        }
        private void timerSaveSetting_Tick(object sender, EventArgs e)
        {
            // Saves only the settings, so edits persist during a long run.
            SaveSession(true);
        }
        private void timerSaveToDb_Tick(object sender, EventArgs e)
        {
            // Saves the whole session, including IsProcessing = true, which is why Load resets
            // that flag.
            SaveSession(false);
        }
        /// <summary>
        /// Writes the whole session to {Code}.json, or only its settings to {Code}.setting.json, beside the program.
        /// </summary>
        private void SaveSession(bool isSettingOnly)
        {
            // Uses the same paths that Load reads from, so the saved files are restored on the
            // next open.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Session.Code);
            if (isSettingOnly)
                File.WriteAllText(path + ".setting.json", JsonConvert.SerializeObject(Session.Cfg));
            else
                File.WriteAllText(path + ".json", JsonConvert.SerializeObject(Session));
        }
        private void BtnExportToExcel_Click(object sender, EventArgs e)
        {
            // Despite the method names, the output is CSV.
            using (var dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", DefaultExt = "csv" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ExportToExcel(dialog.FileName);
            }
        }
        /// <summary>
        /// Writes the grid's leads as CSV: a header row, then Name, Phone, Address, Url, quoted where needed.
        /// </summary>
        public void ExportToExcel(string path)
        {
            // Each lead becomes one line, with each of its four fields passed through CsvField.
            var rows = Result.Datas.Select(l => string.Join(",", new[] { l.Name, l.Phone, l.Address, l.Url }.Select(CsvField)));
            // Lines end in CRLF with a final CRLF, and UTF8Encoding(true) writes a byte-order mark
            // at the start of the file.
            File.WriteAllText(path, string.Join("\r\n", new[] { "Name,Phone,Address,Url" }.Concat(rows)) + "\r\n", new UTF8Encoding(true));
        }
        private static string CsvField(string value)
        {
            value = value ?? "";
            // A null becomes "". A field holding a comma, quote or line break is wrapped in quotes
            // with inner quotes doubled, so He said "hi" becomes "He said ""hi""".
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
