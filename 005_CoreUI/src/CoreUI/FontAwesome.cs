/*
 * Renders glyphs from a privately loaded font into square bitmaps and Windows icons. The static
 * constructor fills a name-to-code table, sets drawing defaults and adds one font file to a
 * private collection if that file exists, and every drawing call later reads the first family of
 * that collection. GetIcon calls GetImage, which sizes a canvas with MeasureIcon, draws the glyph
 * with the font from GetFont(), and crops and scales it into an IconSize square through FitImage;
 * ToIcon then wraps that bitmap as a PNG inside an ICO stream. Size, colors and border are shared
 * static state read at draw time, so set them before drawing. The FontN properties lazily build
 * wrapped fonts at fixed point sizes.
 */
using CoreSYS;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;

namespace CoreUI
{
    /// <summary>
    /// Holds only static members, so all callers share one font collection, one code table and one
    /// set of drawing settings; a change made by one caller affects every later draw in the
    /// process.
    /// </summary>
    public class FontAwesome
    {
        /// <summary>
        /// Name of the font file that the static constructor looks for in the run directory and,
        /// when present, adds to the private collection.
        /// </summary>
        private static readonly string brandsFontFile;
        private static readonly string solidFontFile;
        /// <summary>
        /// Filled once by the static constructor; GetFont() and GetFont(int, ...) both take
        /// Families[0], so the first font added here decides which glyphs every draw produces.
        /// </summary>
        private static readonly PrivateFontCollection fontCollection;
        public static readonly string FontAwesomeVersion;
        /// <summary>
        /// Drives three things at once: the output square of GetImage, the em size in GetFont()
        /// (IconSize * 0.75 points) and the pixel size passed to ToIcon. It must be positive, since
        /// new Bitmap with a zero or negative side throws ArgumentException.
        /// </summary>
        private static int iconSize;
        /// <summary>
        /// When true, FitImage strokes a one-pixel rectangle in BorderColer around the whole output
        /// square.
        /// </summary>
        private static bool borderVisible;
        /// <summary>
        /// Fills both the measuring canvas in GetImage and the final square in FitImage;
        /// Transparent by default, so areas the glyph does not cover stay see-through.
        /// </summary>
        private static Color backColor;
        /// <summary>
        /// Brush color for the glyph itself; Black by default.
        /// </summary>
        private static Color foreColor;
        /// <summary>
        /// Pen color for the border, drawn only when BorderVisible is true; Gray by default.
        /// </summary>
        private static Color borderColor;
        #region 字体大小
        /// <summary>
        /// Lazily created cache for the Font9 property; each of these fields stays null until its
        /// property is first read and then keeps the same instance.
        /// </summary>
        private static PELVILIAFont font9;
        private static PELVILIAFont font10;
        private static PELVILIAFont font12;
        private static PELVILIAFont font14;
        private static PELVILIAFont font16;
        #endregion

        // 图标类型
        public static Dictionary<string, int> TypeDict;
        /// <summary>
        /// Casts the number straight to a single UTF-16 char, so only values up to 65535 survive
        /// unchanged; for example CtoT(61443) gives a one-character string that can be drawn with a
        /// font from GetFont. Larger values are truncated to their low 16 bits rather than turned
        /// into a surrogate pair, unlike the ConvertFromUtf32 path used by GetImage.
        /// </summary>
        public static string CtoT(int charNum) => ((char)charNum).ToString();

        #region Private Settings - 图标大小，默认大小
        /// <summary>
        /// 图标大小，默认大小
        /// </summary>
        public static int IconSize { get => iconSize; set => iconSize = value; }

        /// <summary>
        /// 是否绘制图标边框。 默认为 false
        /// </summary>
        public static bool BorderVisible { get => borderVisible; set => borderVisible = value; }

        /// <summary>
        /// 图标背景色
        /// </summary>
        public static Color BackColer { get => backColor; set => backColor = value; }
        /// <summary>
        /// 图标前景色
        /// </summary>
        public static Color ForeColer { get => foreColor; set => foreColor = value; }
        /// <summary>
        /// 图标边框颜色
        /// </summary>
        public static Color BorderColer { get => borderColor; set => borderColor = value; }
        #endregion

        #region Constructors

        /// <summary>
        /// Runs once before the first use of any static member, in this order: names and table,
        /// then drawing defaults, then font loading. Because the defaults go through the property
        /// setters, they can be overwritten by callers right after. If anything here throws, for
        /// example a duplicate key in the table, every later access to the class fails with
        /// TypeInitializationException.
        /// </summary>
        static FontAwesome()
        {
            brandsFontFile = "syncfusion.WindowUI.FontAwesome-Brands.ttf";
            solidFontFile = "syncfusion.WindowUI.FontAwesome.ttf";
            // The collection starts empty; it only gains a family if the file check below
            // succeeds, and drawing code indexes Families[0] without checking its count.
            fontCollection = new PrivateFontCollection();
            FontAwesomeVersion = "FontAwesome6";
            // Maps icon names to the integer code that GetImage and GetIcon take; callers look up
            // a name, e.g. TypeDict["home"] gives 61443, and pass that number on. Several names
            // share one value, which the dictionary allows, but every key must be unique or this
            // initializer throws ArgumentException when the class is first touched.
            TypeDict = new Dictionary<string, int>
            {
                { "cross", 61440 },
                { "chart-line", 61441 },
                { "magnifying-glass", 61442 },
                { "home", 61443 },
                { "heart", 61444 },
                { "jack-o-lantern", 61445 },
                { "star", 61446 },
                { "globe", 61447 },
                { "user", 61448 },
                { "film", 61449 },
                { "check", 61450 },
                { "chevron-left", 61451 },
                { "chevron-right", 61452 },
                { "signal", 61453 },
                { "signal-alt", 61453 },
                { "signal-alt-2", 61453 },
                { "cog", 61454 },
                { "trash-can-solid", 61456 },
                { "pencil", 61457 },
                { "clock", 61458 },
                { "download", 61459 },
                { "arrow-circle-down", 61459 },
                { "upload", 61460 },
                { "bars", 61461 },
                { "sort-down", 61462 },
                { "caret-down", 61463 },
                { "sort-up", 61464 },
                { "caret-up", 61465 },
                { "ellipsis-vertical", 61466 },
                { "ellipsis-v", 61467 },
                { "message", 61468 },
                { "file", 61469 },
                { "bolt", 61470 },
                { "zap", 61470 },
                { "arrow-right", 61473 },
                { "arrow-circle-right", 61474 },
                { "external-link", 61475 },
                { "chevron-circle-left", 61476 },
                { "compress", 61477 },
                { "users", 61478 },
                { "lock", 61479 },
                { "unlock", 61480 },
                { "money", 61481 },
                { "desktop", 61482 },
                { "mobile-phone", 61483 },
                { "circle-info", 61484 },
                { "circle-check", 61485 },
                { "circle-xmark", 61486 },
                { "eyedropper", 61487 },
                { "pen", 61488 },
                { "file-lines", 61489 },
                { "caret-right", 61490 },
                { "circle-exclamation", 61491 },
                { "pan", 61492 },
                { "gears", 61493 },
                { "trash", 61494 },
                { "file-pdf", 61495 },
                { "file-pdf-2", 61496 },
                { "table", 61497 },
                { "table-list", 61498 },
                { "pause", 61499 },
                { "classic-pause", 61499 },
                { "play", 61500 },
                { "caret-circle-up-right", 61501 },
                { "image", 61502 },
                { "photo", 61502 },
                { "filter", 61502 },
                { "clone", 61504 },
                { "book-image", 61505 },
                { "book-image-2", 61506 },
                { "grid", 61507 },
                { "table-cells", 61508 },
                { "gift", 61508 },
                { "paintbrush", 61509 },
                { "arrow-circle-left", 61510 },
                { "pencil-ruler", 61511 },
                { "sh-field-3d", 61512 },
                { "hat-wizard", 61513 },
                { "unicorn", 61514 },
                { "sun", 61515 },
                { "shoe-prints", 61516 },
                { "calendar-alt", 61517 },
                { "chart-bar", 61518 },
                { "calendar-check", 61520 },
                { "user-cog", 61521 },
                { "user-edit", 61522 },
                { "binoculars", 61523 },
                { "ghost", 61524 },
                { "lock-2", 61525 },
                { "star-2", 61526 },
                { "globe-2", 61527 },
                { "shopping-cart", 61528 },
                { "shopping-cart-2", 61529 },
                { "link", 61530 },
                { "ethernet", 61531 },
                { "lock-alt", 61532 },
                { "tags", 61533 },
                { "wallet", 61534 },
                { "bags-shopping", 61536 },
                { "person-grabbing", 61537 },
                { "person-grab", 61538 },
                { "scroll-text", 61539 },
                { "envelope", 61540 },
                { "google-drive", 61540 },
                { "bars-sort", 61541 },
                { "bars-sort-down", 61542 },
                { "sort-alt", 61543 },
                { "bars-sort-up", 61544 },
                { "bars-2", 61545 },
                { "bars-staggered", 61546 },
                { "rectangle-list", 61547 },
                { "calendar-circle-exclamation", 61548 },
                { "calendar-exclamation", 61549 },
                { "file-circle-exclamation", 61550 },
                { "spider", 61552 },
                { "windows", 61553 },
                { "dashboard", 61553 },
                { "chart-line-up-down", 61554 },
                { "lightbulb", 61555 },
                { "caret-circle-left-right", 61556 },
                { "caret-left-right-circle", 61557 },
                { "heart-broken", 61558 },
                { "user-group", 61559 },
                { "users-gear", 61560 },
                { "ban-skull", 61561 },
                { "ban-bug", 61562 },
                { "skull-crossbones", 61563 },
                { "cloud-arrow-down", 61564 },
                { "cloud-download", 61565 },
                { "eye-slash", 61566 },
                { "line-chart-up", 61568 },
                { "f080", 61568 },
                { "line-chart-up-down", 61569 },
                { "heart-circle-plus", 61570 },
                { "heart-plus", 61571 },
                { "fireplace", 61572 },
                { "broach-throwing-knife", 61573 },
                { "cactus", 61573 },
                { "user-large-slash", 61574 },
                { "user-unlock", 61575 },
                { "tags-2", 61576 },
                { "touch", 61577 },
                { "user-ninja", 61578 },
                { "lungs-virus", 61579 },
                { "frame", 61580 },
                { "diamonds-bolt", 61581 },
                { "caret-square-up", 61582 },
                { "caret-square-up-2", 61584 },
                { "arrow-up", 61585 },
                { "equals", 61586 },
                { "sort-down-2", 61587 },
                { "sort", 61588 },
                { "list-numeric", 61589 },
                { "list-1-2", 61590 },
                { "list-ol", 61591 },
                { "equals-2", 61592 },
                { "list", 61593 },
                { "finger", 61594 },
                { "hand-point-up", 61594 },
                { "fill-drip", 61595 },
                { "plug", 61596 },
                { "square-x-twitter", 61597 },
                { "font-awesome-logo-full", 61598 },
                { "cross-2", 61598 },
                { "overline", 61600 },
                { "code", 61601 },
                { "arrow-up-from-arc", 61683 },
                { "clipboard", 61603 },
                { "headset", 61604 },
                { "fax", 61605 },
                { "archive", 61606 },
                { "archive-2", 61607 },
                { "check-double", 61608 },
                { "square-arrow-up-right", 61609 },
                { "sun-2", 61610 },
                { "laptop", 61611 },
                { "scale-balanced", 61612 },
                { "angle-half-bottom-left", 61613 },
                { "square-arrow-up", 61614 },
                { "scale-unbalanced", 61616 },
                { "minus", 61617 },
                { "subtract", 61618 },
                { "mail-forward", 61632 },
                { "share", 61632 },
                { "mail-forward-2", 61633 },
                { "share-2", 61633 },
                { "comment", 61634 },
                { "link-2", 61635 },
                { "microphone-stand", 61636 },
                { "mail-reply", 61636 },
                { "reply", 61637 },
                { "mail-reply-2", 61637 },
                { "mail-reply-all", 61638 },
                { "reply-all", 61639 },
                { "mail-reply-all-2", 61639 },
                { "cubes", 61640 },
                { "comment-2", 61641 },
                { "cube", 61641 },
                { "comment-alt", 61641 },
                { "comment-dots", 61642 },
                { "comments-alt", 61643 },
                { "file-plus", 61644 },
                { "building-user", 61645 },
                { "window-minimize", 61646 },
                { "trello", 61648 },
                { "pilcrow", 61649 },
                { "music", 61650 },
                { "mirror", 61651 },
                { "magnifying-glass-arrow-right", 61652 },
                { "magnifying-glass-sparkles", 61653 },
                { "bow-arrow", 61654 },
                { "arrows-h", 61655 },
                { "arrows-left-right", 61656 },
                { "sd-card", 61657 },
                { "terminal", 61658 },
                { "mill-sign", 61659 },
                { "vector-square", 61660 },
                { "newspaper", 61660 },
                { "timeline", 61661 },
                { "stream", 61661 },
                { "ruler-horizontal", 61662 },
                { "stream-2", 61662 },
                { "chart-line-2", 61664 },
                { "folder-arrow-up", 61665 },
                { "folder-upload", 61666 },
                { "caret-square-up-3", 61666 },
                { "shelves-empty", 61667 },
                { "hamburger", 61667 },
                { "hourglass", 61668 },
                { "hourglass-empty", 61668 },
                { "leaf-oak", 61669 },
                { "face-scream", 61670 },
                { "list-dropdown", 61671 },
                { "caret-square-down", 61671 },
                { "silo", 61672 },
                { "square-binary", 61673 },
                { "snowplow", 61674 },
                { "flying-disc", 61674 },
                { "shield-heart", 61675 },
                { "truck-arrow-left", 61676 },
                { "drumstick-bite", 61677 },
                { "garage", 61678 },
                { "faucet", 61680 },
                { "garage-car", 61681 },
                { "deeplearning", 61682 },
                { "vr-cardboard", 61602 },
                { "square-arrow-up-right-2", 61684 },
                { "build", 61685 },
                { "steak", 61686 },
                { "head-side-brain", 61687 },
                { "kela-vitec-axis", 61688 },
                { "head-side-cough-slash", 61689 },
                { "building-memo", 61690 },
                { "sunglasses", 61691 },
                { "tag-users", 61692 },
                { "credit-card-user", 61693 },
                { "box-archive", 61694 },
                { "archive-3", 61696 },
                { "wall", 61697 },
                { "stand-people", 61698 },
                { "box-tap", 61699 },
                { "head-side-virus", 61700 },
                { "wind-cloud", 61701 },
                { "wifi-exclamation", 61702 },
                { "rabbit-running", 61703 },
                { "isdin", 61704 },
                { "calendar", 61705 },
                { "calendar-heart", 61706 },
                { "calendar-star", 61707 },
                { "pyramid-eye", 61707 },
                { "laptop-from-connected-shield", 61708 },
                { "bracket-curly-right", 61709 },
                { "desktop-2", 61710 },
                { "ship", 61712 },
                { "horse-side", 61713 },
                { "bricks", 61714 },
                { "bricks-2", 61714 },
                { "fire-burner", 61715 },
                { "december", 61716 },
                { "mill-sign-2", 61717 },
                { "hotel", 61720 },
                { "turn-down", 61721 },
                { "turn-unright", 61722 },
                { "rotate-right", 61723 },
                { "reply-2", 61724 },
                { "sensor-off", 61725 },
                { "chart-mixed", 61726 },
                { "laptop-2", 61728 },
                { "shirt-long-sleeve", 61729 },
                { "backward-step", 61730 },
                { "step-backward", 61730 },
                { "square-b", 61731 },
                { "INH", 61731 },
                { "island-tropical", 61731 },
                { "fast-backward", 61732 },
                { "instagram-square", 61733 },
                { "instagram", 61734 },
                { "battery-empty", 61735 },
                { "battery-0", 61735 },
                { "cart-circle-arrow-up", 61736 },
                { "frog", 61737 },
                { "crown", 61738 },
                { "temperature-low", 61739 },
                { "bridge-circle-check", 61740 },
                { "microphone-lines", 61741 },
                { "microphone-alt", 61742 },
                { "book-open-cover", 61744 },
                { "book-open-reader", 61745 },
                { "family", 61746 },
                { "mosque", 61747 },
                { "marker", 61748 },
                { "humidity", 61749 },
                { "fill", 61750 },
                { "clipboard-medical", 61751 },
                { "temperature-arrow-up", 61752 },
                { "me", 61753 },
                { "dice-d20", 61754 },
                { "truck-droplet", 61755 },
                { "file-circle-xmark", 61756 },
                { "temperature-arrow-down", 61757 },
                { "comet", 61758 },
                { "sunplate", 61760 },
                { "paperclip-vertical", 61761 },
                { "chart-waterfall", 61762 },
                { "tent-double-peak", 61763 },
                { "wand-magic", 61764 },
                { "square-arrow-down-left", 61765 },
                { "message-lines", 61766 },
                { "colon", 61767 },
                { "capsules", 61768 },
                { "stopwatch-20", 61769 },
                { "honey-pot", 61770 },
                { "bread-slice-butter", 61771 },
                { "glass-water-droplet", 61772 },
                { "right-left", 61773 },
                { "blender", 61774 },
                { "right-long", 61776 },
                { "long-arrow-right", 61776 },
                { "exclamation-square", 61777 },
                { "essentialist", 61777 },
                { "arrow-right-to-file", 61778 },
                { "arrow-right-to-file-2", 61778 },
                { "table-pivot", 61779 },
                { "share-all", 61779 },
                { "phone-flip", 61780 },
                { "battery-0-2", 61781 },
                { "battery-empty-2", 61781 },
                { "square-t", 61782 },
                { "f156", 61782 },
                { "square-6", 61783 },
                { "square-8", 61783 },
                { "square-o", 61783 },
                { "cable-car", 61783 },
                { "database", 61784 },
                { "box-heart", 61784 },
                { "square-nfi", 61784 },
                { "video-slash", 61785 },
                { "file-landscape", 61785 },
                { "sparkles", 61786 },
                { "wand-magic-sparkles", 61786 },
                { "msft", 61787 },
                { "reply-clock", 61788 },
                { "hexagon-check", 61789 },
                { "trash-undo-alt", 61790 },
                { "square-6-2", 61792 },
                { "maximize", 61793 },
                { "angles-down", 61794 },
                { "chart-scatter-3d", 61795 },
                { "up", 61796 },
                { "up-from-line", 61797 },
                { "up-from-dotted-line", 61798 },
                { "circle-video", 61799 },
                { "network-wired", 61800 },
                { "turn-left-down", 61801 },
                { "flask-gear", 61802 },
                { "lamp-street", 61803 },
                { "sock", 61804 },
                { "window-frame-open", 61805 },
                { "file-image", 61806 },
                { "u", 61808 },
                { "person-shelter", 61809 },
                { "arrow-down-to-arc", 61810 },
                { "file-magnifying-glass", 61811 },
                { "send-back", 61812 },
                { "star-of-life", 61813 },
                { "phone-plus", 61814 },
                { "whistle", 61815 },
                { "chess-board", 61816 },
                { "cash-register", 61817 },
                { "keyboard-brightness", 61818 },
                { "wet-floor", 61819 },
                { "signal-good", 61820 },
                { "atom", 61821 },
                { "comment-heart", 61822 },
                { "dress", 61824 },
                { "div", 61825 },
                { "excavator", 61826 },
                { "check-to-slot", 61827 },
                { "vote-yea", 61828 },
                { "comment-code", 61828 },
                { "rotate-back", 61829 },
                { "a", 61830 },
                { "heater", 61831 },
                { "temperature-hot", 61832 },
                { "jarring", 61833 },
                { "worm", 61834 },
                { "gun-slash", 61835 },
                { "medal", 61836 },
                { "person-dolly-empty", 61837 },
                { "f18e", 61838 },
                { "bell-on", 61840 },
                { "ribbon", 61841 },
                { "award", 61841 },
                { "grinning-squint", 61842 },
                { "grinning-wink", 61843 },
                { "flushed", 61844 },
                { "head-side-mask", 61845 },
                { "f195", 61845 },
                { "hospital-user", 61846 },
                { "vertical-align-center", 61847 },
                { "square-right", 61848 },
                { "circle-small", 61849 },
                { "square-left", 61850 },
                { "sliders-simple", 61851 },
                { "rectangle-deco", 61852 },
                { "f19c", 61852 },
                { "f19c-2", 61852 },
                { "chart-simple-horizontal", 61853 },
                { "f19d", 61853 },
                { "up-arrow-line", 61854 },
                { "arrow-from-bottom", 61856 },
                { "clapperboard-play", 61857 },
                { "flying-duck", 61858 },
                { "scarf", 61859 },
                { "sterling-sign", 61860 },
                { "b", 61861 },
                { "raindrops", 61862 },
                { "f1a7", 61863 },
                { "mars-stroke", 61864 },
                { "dial-low", 61865 },
                { "image-polaroid-user", 61866 },
                { "square-pilcrow", 61867 },
                { "heating", 61868 },
                { "snowflake-droplets", 61869 },
                { "earth-time", 61870 },
                { "mars-double", 61872 },
                { "left-to-line", 61873 },
                { "js", 61874 },
                { "house-circle-check", 61875 },
                { "foot", 61876 },
                { "shield-alt", 61877 },
                { "shield-plus", 61878 },
                { "cloud-2", 61879 },
                { "octagon-divide", 61880 },
                { "bat", 61881 },
                { "comment-dot", 61881 },
                { "robot-astromech", 61882 },
                { "f1ba", 61882 },
                { "swatchbook", 61883 },
                { "person-circle-question", 61884 },
                { "cart-circle-plus", 61885 },
                { "cart-circle-exclamation", 61886 },
                { "chess-pawn-piece", 61888 },
                { "school-flag", 61889 },
                { "modx", 61890 },
                { "glass-martini-alt", 61891 },
                { "martini-glass-alt-strike", 61892 },
                { "wifi-exclamation-2", 61893 },
                { "fish-bones", 61893 },
                { "f1c5", 61893 },
                { "square-quote", 61894 },
                { "f1c6", 61894 },
                { "light-switch", 61895 },
                { "circle-h", 61895 },
                { "washer", 61896 },
                { "jedi-order", 61896 },
                { "arrow-left-to-file", 61897 },
                { "person-dress-simple", 61898 },
                { "laptop-file", 61899 },
                { "brush", 61900 },
                { "blog", 61901 },
                { "tally-1", 61901 },
                { "tally", 61901 },
                { "record-vinyl", 61901 },
                { "f1cd", 61901 },
                { "bowl-scoop", 61902 },
                { "memo-pad", 61904 },
                { "map-location-dot", 61904 },
                { "map-marked-alt", 61904 },
                { "tally-2", 61905 },
                { "retweet", 61905 },
                { "cloud-blizzard", 61906 },
                { "tally-3", 61907 },
                { "comment-arrow-up", 61908 },
                { "tally-4", 61908 },
                { "bookmark-slash", 61908 },
                { "comment-arrow-up-right", 61909 },
                { "chart-line-up", 61910 },
                { "flower-tulip", 61911 },
                { "cloud-music", 61911 },
                { "glass-citrus", 61912 },
                { "bowl-salt", 61912 },
                { "cloud-plus", 61913 },
                { "cloud-meatball", 61913 },
                { "cloud-check", 61914 },
                { "square-bolt", 61915 },
                { "cell", 61916 },
                { "house-medical-circle-exclamation", 61917 },
                { "barcode-scan", 61918 },
                { "house-medical-circle-check", 61920 },
                { "location-smile", 61921 },
                { "watermelon-slice", 61922 },
                { "circle-nodes", 61923 },
                { "object-intersect", 61923 },
                { "bell-plus", 61924 },
                { "house-medical-circle-xmark", 61925 },
                { "car-bump", 61926 },
                { "burger-glass", 61927 },
                { "person-through-window", 61928 },
                { "chair-office", 61929 },
                { "dryer-heat", 61930 },
                { "dryer-alt", 61931 },
                { "calendar-image", 61932 },
                { "memo-circle-info", 61933 },
                { "slice", 61934 },
                { "draw-polygon", 61936 },
                { "chart-network", 61937 },
                { "bag-shopping-minus", 61938 },
                { "mountain-river", 61939 },
                { "boat-sail", 61940 },
                { "garlic", 61941 },
                { "menorah", 61942 },
                { "crop-simple", 61943 },
                { "cruzeiro-sign", 61944 },
                { "immobilizer-1", 61945 },
                { "magnifying-glass-location", 61946 },
                { "bag-shopping-plus", 61947 },
                { "chart-user", 61948 },
                { "pollo", 61949 },
                { "flying-disc-2", 61950 },
                { "book-quran", 61952 },
                { "quran", 61953 },
                { "train-commuter", 61954 },
                { "flask-gear-2", 61955 },
                { "shuffle", 61956 },
                { "book-bible", 61957 },
                { "bible", 61958 },
                { "peoplenet", 61959 },
                { "marker-2", 61960 },
                { "house-chimney-blank", 61961 },
                { "parking", 61962 },
                { "ankh", 61963 },
                { "building", 61963 },
                { "marker-3", 61963 },
                { "clock-one", 61964 },
                { "water-graves", 61965 },
                { "arrow-up-right-dots", 61966 },
                { "rabbit-running-2", 61968 },
                { "table-cells-large", 61969 },
                { "picture-in-picture-alt", 61970 },
                { "car-truck", 61971 },
                { "square-chart-gantt", 61972 },
                { "label", 61973 },
                { "p", 61974 },
                { "coffee-pot", 61975 },
                { "mail-bulk", 61976 },
                { "code-compare", 61977 },
                { "violin", 61978 },
                { "diagram-next", 61979 },
                { "diagram-previous", 61980 },
                { "circle-user", 61981 },
                { "cent", 61982 },
                { "pound", 61985 },
                { "turn-up", 61986 },
                { "sort-size-down", 61987 },
                { "sort-size", 61988 },
                { "f224", 61988 },
                { "arrow-left-from-arc", 61989 },
                { "arrow-left-from-line", 61990 },
                { "message-arrow-left", 61991 },
                { "reply-to", 61992 },
                { "up-right-and-down-left-from-center", 61993 },
                { "turn-left-up", 61994 },
                { "f22b", 61995 },
                { "oil-can", 61996 },
                { "arrow-rotate-left", 61997 },
                { "gopuram", 62000 },
                { "stopwatch", 62001 },
                { "arrow-left-long-to-line", 62002 },
                { "map-marker-plus", 62003 },
                { "disc-drive", 62004 },
                { "earth-europe", 62005 },
                { "shovel", 62006 },
                { "disease", 62006 },
                { "minus-2", 62007 },
                { "face-surprise", 62008 },
                { "abacus", 62009 },
                { "theater-masks", 62010 },
                { "hammer-war", 62011 },
                { "capsules-2", 62011 },
                { "video-plus", 62012 },
                { "gopuram-2", 62013 },
                { "pager", 62014 },
                { "up-right-and-down-left-from-center-2", 62016 },
                { "expand-alt", 62016 },
                { "bag-shopping", 62016 },
                { "object-exclude", 62017 },
                { "circle-minus", 62017 },
                { "file-edit", 62018 },
                { "file-pen", 62018 },
                { "montelibero", 62019 },
                { "france-smic", 62019 },
                { "banana", 62020 },
                { "hand-horns", 62020 },
                { "hand-love", 62021 },
                { "hand-eye", 62022 },
                { "scissors", 62023 },
                { "scissors-2", 62024 },
                { "society", 62025 },
                { "printer", 62026 },
                { "shoe-prints-blank", 62027 },
                { "carousel", 62028 },
                { "clipboard-scissors", 62029 },
                { "funnel", 62030 },
                { "font-case", 62032 },
                { "sensor-cloud", 62033 },
                { "sensor-cloud-upload", 62033 },
                { "sensor-cloud-fire", 62034 },
                { "sensor-cloud-upload-2", 62034 },
                { "sensor-on", 62035 },
                { "cloud-sun-rain", 62035 },
                { "bluetooth", 62036 },
                { "link-simple-slash", 62037 },
                { "chain-broken", 62037 },
                { "signature", 62038 },
                { "person-drowning", 62038 },
                { "calendar-xmark", 62039 },
                { "ferry", 62040 },
                { "head-side-goggles", 62041 },
                { "head-vr", 62042 },
                { "hand-halt", 62043 },
                { "keyboard-left", 62044 },
                { "pallet", 62045 },
                { "square-sliders-vertical", 62046 },
                { "message-pen", 62048 },
                { "emoji-angry", 62049 },
                { "image-user", 62050 },
                { "glasses", 62051 },
                { "pickle", 62052 },
                { "hand-heart", 62053 },
                { "droplet-degree", 62054 },
                { "dewpoint", 62055 },
                { "tear", 62056 },
                { "cat", 62057 },
                { "arrow-left-to-line", 62058 },
                { "arrow-alt-from-right", 62059 },
                { "circle-grid", 62060 },
                { "f26c", 62060 },
                { "eyes", 62061 },
                { "hexagon-exclamation", 62062 },
                { "tally-3-2", 62064 },
                { "tally-4-2", 62065 },
                { "rectangle-vertical-history", 62066 },
                { "volleyball", 62067 },
                { "ethereum", 62068 },
                { "bowl-hot", 62069 },
                { "ellipsis-h-alt", 62070 },
                { "restroom-simple", 62071 },
                { "transporter", 62072 },
                { "file-dashed-line", 62073 },
                { "sitemap", 62074 },
                { "people-arrows", 62075 },
                { "battery-4", 62076 },
                { "bucket", 62077 },
                { "object-ungroup", 62078 },
                { "brazilian-real-sign", 62080 },
                { "square-dashed", 62081 },
                { "l", 62082 },
                { "file-lock", 62083 },
                { "microscope", 62084 },
                { "chain-horizontal-slash", 62085 },
                { "plug-circle-check", 62086 },
                { "street-view", 62087 },
                { "franc-sign", 62088 },
                { "volume-off", 62089 },
                { "hands-asl-interpreting", 62090 },
                { "gear", 62091 },
                { "droplet-percent", 62092 },
                { "left-right", 62093 },
                { "bong", 62094 },
                { "lungs", 62096 },
                { "pastafarianism", 62097 },
                { "noodles", 62098 },
                { "barcode-read", 62099 },
                { "arrows-repeat", 62100 },
                { "arrow-triangle-square", 62101 },
                { "trash-can-check", 62102 },
                { "user-check", 62103 },
                { "toilet-portable", 62104 },
                { "user-tie-hair-long", 62105 },
                { "hand-holding-hand", 62106 },
                { "globe-snow", 62107 },
                { "ban-bug-2", 62108 },
                { "circle-chevron-right", 62109 },
                { "repeat-1-alt", 62110 },
                { "sliders", 62112 },
                { "arrows", 62113 },
                { "game-board-simple", 62114 },
                { "mars-stroke-right", 62115 },
                { "mars-stroke-h", 62115 },
                { "chart-pie-simple-circle-dollar", 62116 },
                { "sun-cloud", 62116 },
                { "f2a4", 62116 },
                { "printer-slash", 62117 },
                { "rocket-launch", 62118 },
                { "circle-caret-down", 62119 },
                { "caret-circle-down", 62119 },
                { "square-microphone", 62120 },
                { "wind-turbine", 62121 },
                { "school-flag-2", 62122 },
                { "colon-sign", 62123 },
                { "cash-max", 62124 },
                { "overline-2", 62125 },
                { "heart-hand", 62126 },
                { "arrows-from-dotted-line", 62128 },
                { "arrows-from-line", 62129 },
                { "compress-arrows", 62130 },
                { "minimize", 62131 },
                { "f2b3", 62131 },
                { "bell-on-2", 62132 },
                { "f2b4", 62132 },
                { "oven", 62133 },
                { "gear-code", 62134 },
                { "flower-plum", 62135 },
                { "people-carry-box", 62136 },
                { "candy-cane", 62137 },
                { "gift-card", 62138 },
                { "arrows-maximize", 62139 },
                { "expand", 62139 },
                { "image-slash", 62140 },
                { "f2bc", 62140 },
                { "left-long-to-line", 62141 },
                { "arrow-alt-to-left", 62142 },
                { "anchor-lock", 62144 },
                { "bone-break", 62145 },
                { "file-fragment", 62146 },
                { "f2c2", 62146 },
                { "arrow-progress", 62147 },
                { "earth-modern", 62147 },
                { "arrows-minimize", 62148 },
                { "cloud-moon-rain", 62149 },
                { "fan", 62150 },
                { "ballot-check", 62151 },
                { "f2c7", 62151 },
                { "f2c7-2", 62151 },
                { "f2c8", 62152 },
                { "f2c8-2", 62152 },
                { "f2c9", 62153 },
                { "f2c9-2", 62153 },
                { "f2ca", 62154 },
                { "f2ca-2", 62154 },
                { "f2cb", 62155 },
                { "f2cb-2", 62155 },
                { "f2cc", 62156 },
                { "f2cd", 62157 },
                { "f2cd-2", 62157 },
                { "f2cd-3", 62157 },
                { "f2ce", 62158 },
                { "file-location-pin", 62160 },
                { "square-key", 62161 },
                { "arrow-up-left-dots", 62162 },
                { "lamp-desk", 62163 },
                { "pentagon-exclamation", 62163 },
                { "empty-set", 62164 },
                { "f2d4", 62164 },
                { "circle-chevron-up", 62165 },
                { "memo", 62166 },
                { "gear-pen", 62167 },
                { "arrow-down-to-line", 62168 },
                { "table-layout", 62169 },
                { "industry-windows", 62170 },
                { "f2db", 62171 },
                { "f2dc", 62172 },
                { "f2dd", 62173 },
                { "f2de", 62174 },
                { "f2e0", 62176 }
            };
            // Defaults give a 128-pixel square, which GetFont() turns into a 96-point font (128 *
            // 0.75).
            IconSize = 128;
            BorderVisible = false;
            BackColer = Color.Transparent;
            ForeColer = Color.Black;
            BorderColer = Color.Gray;

            // Builds the path by joining the returned directory and the file name with a forward
            // slash, without any separator check, so the result depends on how RunPath_Dir ends
            // its string.
            string text = OSEnvironment.RunPath_Dir() + "/" + brandsFontFile;
            // A missing file is not an error here: the collection just stays empty. GetFont(int,
            // ...) then falls back to a generic sans-serif font, while GetFont(), MeasureIcon and
            // GetImage throw when they index Families[0].
            if (File.Exists(text))
            {
                // AddFontFile reads the font from disk into the private collection; only this one
                // file is added, so Families[0] is the brands family from it.
                fontCollection.AddFontFile(text);
            }
        }
        #endregion

        /// <summary>
        /// Entry point for callers that want a Windows Icon rather than a Bitmap: it draws the
        /// glyph with the current static settings and converts it at IconSize pixels. The number is
        /// a code point such as a value from TypeDict.
        /// </summary>
        public static Icon GetIcon(int iconText)
        {
            // GetImage applies the shared colors, border and IconSize, so these must be set before
            // this call to take effect.
            Bitmap image = FontAwesome.GetImage(iconText);
            if (image != null)
            {
                // Passing IconSize again keeps the ICO size in step with the bitmap already
                // produced by FitImage, so the resize in ToIcon is usually one to one.
                return ToIcon(image, IconSize);
            }
            return null;
        }

        #region 获取图标

        /// <summary>
        /// Produces an IconSize by IconSize bitmap of one glyph in two passes: first it draws the
        /// glyph at its natural measured size on a canvas filled with BackColer, then FitImage cuts
        /// a square around it, moves it by a small offset and scales it into the final square. The
        /// input goes through char.ConvertFromUtf32, so it must be a valid code point outside the
        /// surrogate range, otherwise ArgumentOutOfRangeException is thrown.
        /// </summary>
        public static Bitmap GetImage(int iconText)
        {
            // The canvas gets the size MeasureString reports for this glyph in the
            // IconSize-derived font, so it is usually not square; FitImage later squares it.
            Size size = MeasureIcon(iconText);
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // ConvertFromUtf32 turns the number into one char, or a surrogate pair for values
                // above 65535, so codes outside the 16-bit range can also be drawn.
                string text = char.ConvertFromUtf32(iconText);
                // Uses the same font as MeasureIcon, so the measured size and the drawn glyph
                // match; changing IconSize between the two calls would break that match.
                Font font = GetFont();
                // Anti-aliased text plus high-quality smoothing gives soft glyph edges, which
                // matter because FitImage rescales this canvas afterwards.
                graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                Rectangle rect = new Rectangle(new Point(0, 0), size);
                Brush brush = new SolidBrush(BackColer);
                // Filling the whole canvas first means the final bitmap has BackColer everywhere
                // the glyph does not paint, including transparent when the default is kept.
                graphics.FillRectangle(brush, rect);
                brush.Dispose();
                Brush brush2 = new SolidBrush(ForeColer);
                // Drawn at the top-left corner; MeasureString includes some padding around the
                // glyph, and FitImage's centering and offset work on this whole padded canvas, not
                // on the ink bounds.
                graphics.DrawString(text, font, brush2, new PointF(0f, 0f));
                brush2.Dispose();
                graphics.DrawImage(bitmap, 0, 0);
            }
            // The offset scales with IconSize and is rounded up; for the default 128 it is
            // (ceil(5.12), ceil(6.4)) = (6, 7) pixels of the source canvas. The canvas from above
            // is replaced by the new square bitmap FitImage returns, and the same shared colors
            // and border flag are passed along.
            bitmap = FitImage(bitmap, new Size(IconSize, IconSize), new Point((int)Math.Ceiling(IconSize * 0.04), (int)Math.Ceiling(IconSize * 0.05)), BackColer, BorderVisible, BorderColer);
            return bitmap;
        }
        #endregion

        /// <summary>
        /// Measures the glyph on a throwaway IconSize canvas; both the bitmap and the Graphics are
        /// disposed when the using blocks end, and only the size leaves this method.
        /// </summary>
        private static Size MeasureIcon(int iconText)
        {
            using (Bitmap bitmap = new Bitmap(IconSize, IconSize))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                string text = char.ConvertFromUtf32(iconText);
                Font font = GetFont();
                // MeasureString returns a float size in the units of this Graphics, which for a
                // fresh bitmap is pixels at its resolution.
                SizeF size = graphics.MeasureString(text, font);
                // ToSize truncates each float toward zero, e.g. 130.7 by 98.2 becomes 130 by 98,
                // so the canvas in GetImage can be a fraction of a pixel smaller than the measured
                // text.
                return size.ToSize();
            }
        }

        #region 将图像绘制到指定大小的画布中
        /// <summary>
        /// Copies a square window from the source into a new bitmap of the given size, scaling as
        /// needed. The window side is the larger source side, centered on the shorter axis and then
        /// moved by the offset, so the content keeps its aspect ratio and is never stretched. The
        /// destination is filled first, so any part of the window outside the source shows the
        /// background color.
        /// </summary>
        private static Bitmap FitImage(Bitmap source, Size size, Point offset, Color backColor, bool drawBorder, Color borderColor)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            // A new bitmap is always returned; the source is left as is and the caller keeps
            // ownership of it.
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                Size sourceSize = source.Size;
                // Taking the longer side makes the source window square, so scaling it into a
                // square destination keeps the glyph's proportions.
                int side = Math.Max(sourceSize.Height, sourceSize.Width);
                // Centers the window on the shorter axis and then shifts it up and left by the
                // offset, which moves the glyph right and down in the output. Example: a 120x140
                // source with offset (6, 7) gives side 140, x = (120 - 140) / 2 - 6 = -16 and y =
                // 0 - 7 = -7; integer division truncates, so a width of 121 gives -9 before the
                // offset.
                int x = (sourceSize.Width - side) / 2 - offset.X;
                int y = (sourceSize.Height - side) / 2 - offset.Y;
                Rectangle destRect = new Rectangle(new Point(0, 0), bitmap.Size);
                // The window can start at negative coordinates or run past the source edges; those
                // areas take no source pixels and keep the background fill.
                Rectangle srcRect = new Rectangle(x, y, side, side);
                Brush brush = new SolidBrush(backColor);
                graphics.FillRectangle(brush, destRect);
                brush.Dispose();
                // Scales the side-by-side window into the full destination; e.g. a 140-pixel
                // window drawn into 128 pixels shrinks everything by 128/140.
                graphics.DrawImage(source, destRect, srcRect, GraphicsUnit.Pixel);
                // The border is drawn after the image so it lies on top of the glyph when they
                // overlap.
                if (drawBorder)
                {
                    Pen pen = new Pen(borderColor);
                    graphics.DrawRectangle(pen, destRect);
                    pen.Dispose();
                }
            }
            return bitmap;
        }
        #endregion

        /// <summary>
        /// Builds an Icon from a bitmap by encoding it as PNG and putting it inside a minimal
        /// single-image ICO stream written by hand. The output follows the ICO layout: a 6-byte
        /// header, one 16-byte directory entry, then the PNG data starting at byte 22.
        /// </summary>
        private static Icon ToIcon(Bitmap image, int size)
        {
            if (image == null)
            {
                throw new ArgumentNullException(nameof(image));
            }
            // Stays null and is returned as null if the PNG encoding produced no bytes.
            Icon icon = null;
            // Rescales to size by size pixels; when the input already has that size, as from
            // GetImage with the same IconSize, this is a plain copy.
            Bitmap resized = new Bitmap(image, new Size(size, size));
            using (MemoryStream pngStream = new MemoryStream())
            {
                // Saving as PNG gives the image data that the directory entry below points to; the
                // length of this stream becomes the entry's byte count.
                resized.Save(pngStream, ImageFormat.Png);
                Stream iconStream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(iconStream);
                // An empty PNG stream leaves nothing to point to, so the method gives up before
                // writing any ICO header.
                if (pngStream.Length <= 0)
                {
                    return null;
                }
                // The first two zero bytes form the reserved field of the ICO header.
                writer.Write((byte)0);
                writer.Write((byte)0);
                // Image type 1 marks the stream as an icon rather than a cursor, and the next
                // value says it holds one image.
                writer.Write((short)1);
                writer.Write((short)1);
                // Width and height take one byte each, so the cast keeps only the low 8 bits: 128
                // stays 128, 256 becomes 0 (which ICO reads as 256), and 300 would become 44.
                writer.Write((byte)size);
                writer.Write((byte)size);
                // Zero color count means no palette, followed by the reserved byte of the entry.
                writer.Write((byte)0);
                writer.Write((byte)0);
                // Zero color planes and 32 bits per pixel describe a full-color image with alpha.
                writer.Write((short)0);
                writer.Write((short)32);
                // Byte count of the embedded PNG; must equal the data written below so the reader
                // takes exactly that many bytes.
                writer.Write((int)pngStream.Length);
                // Offset 22 is where the PNG starts: 6 bytes of header plus one 16-byte directory
                // entry.
                writer.Write(22);
                // ToArray copies the PNG bytes regardless of the stream position left by Save, so
                // no rewind of pngStream is needed.
                writer.Write(pngStream.ToArray());
                writer.Flush();
                // Rewinds the shared stream so the Icon constructor reads from the first header
                // byte rather than from the end.
                writer.Seek(0, SeekOrigin.Begin);
                // The stream is closed right after construction; the Icon is returned to the
                // caller, who owns it.
                icon = new Icon(iconStream);
                iconStream.Dispose();
            }
            return icon;
        }

        /// <summary>
        /// Created on first read from GetFont(9) and reused afterwards; because GetFont(int, ...)
        /// falls back on failure, this property returns a wrapped generic sans-serif font instead
        /// of throwing when the collection is empty. Font10 to Font16 follow the same pattern with
        /// their own sizes.
        /// </summary>
        public static PELVILIAFont Font9
        {
            get
            {
                // The null check happens without any lock, so the cached instance is chosen by
                // whichever read first completes the assignment.
                if (font9 == null)
                {
                    font9 = new PELVILIAFont(GetFont(9, FontStyle.Regular, GraphicsUnit.Point));
                }
                return font9;
            }
        }

        public static PELVILIAFont Font10
        {
            get
            {
                if (font10 == null)
                {
                    font10 = new PELVILIAFont(GetFont(10, FontStyle.Regular, GraphicsUnit.Point));
                }
                return font10;
            }
        }

        public static PELVILIAFont Font12
        {
            get
            {
                if (font12 == null)
                {
                    font12 = new PELVILIAFont(GetFont(12, FontStyle.Regular, GraphicsUnit.Point));
                }
                return font12;
            }
        }

        public static PELVILIAFont Font14
        {
            get
            {
                if (font14 == null)
                {
                    font14 = new PELVILIAFont(GetFont(14, FontStyle.Regular, GraphicsUnit.Point));
                }
                return font14;
            }
        }

        public static PELVILIAFont Font16
        {
            get
            {
                if (font16 == null)
                {
                    font16 = new PELVILIAFont(GetFont(16, FontStyle.Regular, GraphicsUnit.Point));
                }
                return font16;
            }
        }

        /// <summary>
        /// Builds a font from the first loaded family at the requested size, style and unit. Any
        /// exception, such as an empty collection or a style the family does not offer, is caught
        /// and replaced by a 10-point generic sans-serif regular font; that fallback ignores size,
        /// style and unit.
        /// </summary>
        public static Font GetFont(int size, FontStyle style = FontStyle.Regular, GraphicsUnit graph = GraphicsUnit.Point)
        {
            try
            {
                // The int size is converted to float; unlike GetFont(), the size here does not
                // depend on IconSize.
                return new Font(fontCollection.Families[0], (float)size, style, graph);
            }
            catch (Exception)
            {
                // The fallback font does not hold the glyphs of the loaded family, so icon codes
                // drawn with it do not come out as those glyphs.
                return new Font(FontFamily.GenericSansSerif, 10f);
            }
        }

        /// <summary>
        /// Font used both to measure and to draw in GetImage; its size follows IconSize at the
        /// moment of the call. It has no try/catch, so an empty collection makes Families[0] throw
        /// and that exception reaches MeasureIcon and GetImage.
        /// </summary>
        public static Font GetFont()
        {
            // Three quarters of the icon size in points; e.g. IconSize 128 gives 96, IconSize 32
            // gives 24.
            float emSize = IconSize * 0.75f;
            // A new Font is returned on every call; GetImage and MeasureIcon each create one per
            // call.
            return new Font(fontCollection.Families[0], emSize, FontStyle.Regular, GraphicsUnit.Point);
        }
    }
}
