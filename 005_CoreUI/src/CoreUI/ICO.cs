#pragma warning disable IDE1006 // Naming Styles

namespace CoreUI
{
    /// <summary>
    /// A static class cannot be instantiated or inherited, so its members are always reached
    /// through the type, as ICO.fa_search. It holds only the field list and the static constructor
    /// that fills it, and nothing here reads the fields back or chooses between them.
    /// </summary>
    public static class ICO
    {
        /// <summary>
        /// The fields are public static but not const and not readonly. Consumers read their
        /// current values at run time rather than having them copied in at compile time. Any code
        /// can also reassign a field, and every later reader then sees the new value. Aliases are
        /// separate fields assigned one by one, so reassigning fa_times would leave fa_close and
        /// fa_remove unchanged. The names are only identifiers, and nothing at run time links a
        /// name to its glyph except the assignments in the static constructor.
        /// </summary>
        public static string fa_glass, fa_music, fa_search, fa_envelope_o, fa_heart, fa_star, fa_star_o, fa_user, fa_film, fa_th_large, fa_th, fa_th_list, fa_check, fa_times, fa_remove, fa_close, fa_search_plus, fa_search_minus, fa_power_off, fa_signal, fa_cog, fa_gear, fa_trash_o, fa_home, fa_file_o, fa_clock_o, fa_road, fa_download, fa_arrow_circle_o_down, fa_arrow_circle_o_up, fa_inbox, fa_play_circle_o, fa_repeat, fa_rotate_right, fa_refresh, fa_list_alt, fa_lock, fa_flag, fa_headphones, fa_volume_off, fa_volume_down, fa_volume_up, fa_qrcode, fa_barcode, fa_tag, fa_tags, fa_book, fa_bookmark, fa_print, fa_camera, fa_font, fa_bold, fa_italic, fa_text_height, fa_text_width, fa_align_left, fa_align_center, fa_align_right, fa_align_justify, fa_list, fa_outdent, fa_dedent, fa_indent, fa_video_camera, fa_picture_o, fa_photo, 
        fa_image, fa_pencil, fa_map_marker, fa_adjust, fa_tint, fa_pencil_square_o, fa_edit, fa_share_square_o, fa_check_square_o, fa_arrows, fa_step_backward, fa_fast_backward, fa_backward, fa_play, fa_pause, fa_stop, fa_forward, fa_fast_forward, fa_step_forward, fa_eject, fa_chevron_left, fa_chevron_right, fa_plus_circle, fa_minus_circle, fa_times_circle, fa_check_circle, fa_question_circle, fa_info_circle, fa_crosshairs, fa_times_circle_o, fa_check_circle_o, fa_ban, fa_arrow_left, 
        fa_arrow_right, fa_arrow_up, fa_arrow_down, fa_share, fa_mail_forward, fa_expand, fa_compress, fa_plus, fa_minus, fa_asterisk, fa_exclamation_circle, fa_gift, fa_leaf, fa_fire, fa_eye, fa_eye_slash, fa_exclamation_triangle, fa_warning, fa_plane, fa_calendar, fa_random, fa_comment, fa_magnet, fa_chevron_up, fa_chevron_down, fa_retweet, fa_shopping_cart, fa_folder, fa_folder_open, fa_arrows_v, fa_arrows_h, fa_bar_chart, fa_bar_chart_o, fa_twitter_square, fa_facebook_square, fa_camera_retro, fa_key, fa_cogs, fa_gears, fa_comments, fa_thumbs_o_up, 
        fa_thumbs_o_down, fa_star_half, fa_heart_o, fa_sign_out, fa_linkedin_square, fa_thumb_tack, fa_external_link, fa_sign_in, fa_trophy, fa_github_square, fa_upload, fa_lemon_o, fa_phone, fa_square_o, fa_bookmark_o, fa_phone_square, fa_twitter, fa_facebook, fa_facebook_f, fa_github, fa_unlock, fa_credit_card, fa_rss, fa_feed, fa_hdd_o, fa_bullhorn, fa_bell, fa_certificate, fa_hand_o_right, fa_hand_o_left, fa_hand_o_up, fa_hand_o_down, fa_arrow_circle_left, fa_arrow_circle_right, fa_arrow_circle_up, fa_arrow_circle_down, fa_globe, 
        fa_wrench, fa_tasks, fa_filter, fa_briefcase, fa_arrows_alt, fa_users, fa_group, fa_link, fa_chain, fa_cloud, fa_flask, fa_scissors, fa_cut, fa_files_o, fa_copy, fa_paperclip, fa_floppy_o, fa_save, fa_square, fa_bars, fa_navicon, fa_reorder, fa_list_ul, fa_list_ol, fa_strikethrough, fa_underline, fa_table, fa_magic, fa_truck, fa_pinterest, fa_pinterest_square, fa_google_plus_square, fa_google_plus, fa_money, fa_caret_down, fa_caret_up, fa_caret_left, fa_caret_right, fa_columns, fa_sort, fa_unsorted, fa_sort_desc, 
        fa_sort_down, fa_sort_asc, fa_sort_up, fa_envelope, fa_linkedin, fa_undo, fa_rotate_left, fa_gavel, fa_legal, fa_tachometer, fa_dashboard, fa_comment_o, fa_comments_o, fa_bolt, fa_flash, fa_sitemap, fa_umbrella, fa_clipboard, fa_paste, fa_lightbulb_o, fa_exchange, fa_cloud_download, fa_cloud_upload, fa_user_md, fa_stethoscope, fa_suitcase, fa_bell_o, fa_coffee, fa_cutlery, fa_file_text_o, fa_building_o, fa_hospital_o, fa_ambulance, fa_medkit, fa_fighter_jet, fa_beer, fa_h_square, fa_plus_square, fa_angle_double_left, fa_angle_double_right, 
        fa_angle_double_up, fa_angle_double_down, fa_angle_left, fa_angle_right, fa_angle_up, fa_angle_down, fa_desktop, fa_laptop, fa_tablet, fa_mobile, fa_mobile_phone, fa_circle_o, fa_quote_left, fa_quote_right, fa_spinner, fa_circle, fa_reply, fa_mail_reply, fa_github_alt, fa_folder_o, fa_folder_open_o, fa_smile_o, fa_frown_o, fa_meh_o, fa_gamepad, fa_keyboard_o, fa_flag_o, fa_flag_checkered, fa_terminal, fa_code, fa_reply_all, fa_mail_reply_all, fa_star_half_o, fa_star_half_empty, fa_star_half_full, fa_location_arrow, fa_crop, 
        fa_code_fork, fa_chain_broken, fa_unlink, fa_question, fa_info, fa_exclamation, fa_superscript, fa_subscript, fa_eraser, fa_puzzle_piece, fa_microphone, fa_microphone_slash, fa_shield, fa_calendar_o, fa_fire_extinguisher, fa_rocket, fa_maxcdn, fa_chevron_circle_left, fa_chevron_circle_right, fa_chevron_circle_up, fa_chevron_circle_down, fa_html5, fa_css3, fa_anchor, fa_unlock_alt, fa_bullseye, fa_ellipsis_h, fa_ellipsis_v, fa_rss_square, fa_play_circle, fa_ticket, fa_minus_square, fa_minus_square_o, fa_level_up, fa_level_down, 
        fa_check_square, fa_pencil_square, fa_external_link_square, fa_share_square, fa_compass, fa_caret_square_o_down, fa_toggle_down, fa_caret_square_o_up, fa_toggle_up, fa_caret_square_o_right, fa_toggle_right, fa_eur, fa_euro, fa_gbp, fa_usd, fa_dollar, fa_inr, fa_rupee, fa_jpy, fa_cny, fa_rmb, fa_yen, fa_rub, fa_ruble, fa_rouble, fa_krw, fa_won, fa_btc, fa_bitcoin, fa_file, fa_file_text, fa_sort_alpha_asc, fa_sort_alpha_desc, fa_sort_amount_asc, fa_sort_amount_desc, fa_sort_numeric_asc, fa_sort_numeric_desc, fa_thumbs_up, 
        fa_thumbs_down, fa_youtube_square, fa_youtube, fa_xing, fa_xing_square, fa_youtube_play, fa_dropbox, fa_stack_overflow, fa_instagram, fa_flickr, fa_adn, fa_bitbucket, fa_bitbucket_square, fa_tumblr, fa_tumblr_square, fa_long_arrow_down, fa_long_arrow_up, fa_long_arrow_left, fa_long_arrow_right, fa_apple, fa_windows, fa_android, fa_linux, fa_dribbble, fa_skype, fa_foursquare, fa_trello, fa_female, fa_male, fa_gratipay, fa_gittip, fa_sun_o, fa_moon_o, fa_archive, fa_bug, fa_vk, fa_weibo, fa_renren, fa_pagelines, fa_stack_exchange, fa_arrow_circle_o_right, 
        fa_arrow_circle_o_left, fa_caret_square_o_left, fa_toggle_left, fa_dot_circle_o, fa_wheelchair, fa_vimeo_square, fa_try, fa_turkish_lira, fa_plus_square_o, fa_space_shuttle, fa_slack, fa_envelope_square, fa_wordpress, fa_openid, fa_university, fa_institution, fa_bank, fa_graduation_cap, fa_mortar_board, fa_yahoo, fa_google, fa_reddit, fa_reddit_square, fa_stumbleupon_circle, fa_stumbleupon, fa_delicious, fa_digg, fa_pied_piper_pp, fa_pied_piper_alt, fa_drupal, fa_joomla, fa_language, fa_fax, fa_building, fa_child, fa_paw, 
        fa_spoon, fa_cube, fa_cubes, fa_behance, fa_behance_square, fa_steam, fa_steam_square, fa_recycle, fa_car, fa_automobile, fa_taxi, fa_cab, fa_tree, fa_spotify, fa_deviantart, fa_soundcloud, fa_database, fa_file_pdf_o, fa_file_word_o, fa_file_excel_o, fa_file_powerpoint_o, fa_file_image_o, fa_file_photo_o, fa_file_picture_o, fa_file_archive_o, fa_file_zip_o, fa_file_audio_o, fa_file_sound_o, fa_file_video_o, fa_file_movie_o, fa_file_code_o, fa_vine, fa_codepen, fa_jsfiddle, fa_life_ring, fa_life_bouy, fa_life_buoy, fa_life_saver, 
        fa_support, fa_circle_o_notch, fa_rebel, fa_ra, fa_resistance, fa_empire, fa_ge, fa_git_square, fa_git, fa_hacker_news, fa_y_combinator_square, fa_yc_square, fa_tencent_weibo, fa_qq, fa_weixin, fa_wechat, fa_paper_plane, fa_send, fa_paper_plane_o, fa_send_o, fa_history, fa_circle_thin, fa_header, fa_paragraph, fa_sliders, fa_share_alt, fa_share_alt_square, fa_bomb, fa_futbol_o, fa_soccer_ball_o, fa_tty, fa_binoculars, fa_plug, fa_slideshare, fa_twitch, fa_yelp, fa_newspaper_o, fa_wifi, fa_calculator, 
        fa_paypal, fa_google_wallet, fa_cc_visa, fa_cc_mastercard, fa_cc_discover, fa_cc_amex, fa_cc_paypal, fa_cc_stripe, fa_bell_slash, fa_bell_slash_o, fa_trash, fa_copyright, fa_at, fa_eyedropper, fa_paint_brush, fa_birthday_cake, fa_area_chart, fa_pie_chart, fa_line_chart, fa_lastfm, fa_lastfm_square, fa_toggle_off, fa_toggle_on, fa_bicycle, fa_bus, fa_ioxhost, fa_angellist, fa_cc, fa_ils, fa_shekel, fa_sheqel, fa_meanpath, fa_buysellads, fa_connectdevelop, fa_dashcube, fa_forumbee, fa_leanpub, fa_sellsy, 
        fa_shirtsinbulk, fa_simplybuilt, fa_skyatlas, fa_cart_plus, fa_cart_arrow_down, fa_diamond, fa_ship, fa_user_secret, fa_motorcycle, fa_street_view, fa_heartbeat, fa_venus, fa_mars, fa_mercury, fa_transgender, fa_intersex, fa_transgender_alt, fa_venus_double, fa_mars_double, fa_venus_mars, fa_mars_stroke, fa_mars_stroke_v, fa_mars_stroke_h, fa_neuter, fa_genderless, fa_facebook_official, fa_pinterest_p, fa_whatsapp, fa_server, fa_user_plus, fa_user_times, fa_bed, fa_hotel, fa_viacoin, fa_train, fa_subway, fa_medium, fa_y_combinator, 
        fa_yc, fa_optin_monster, fa_opencart, fa_expeditedssl, fa_battery_full, fa_battery_4, fa_battery, fa_battery_three_quarters, fa_battery_3, fa_battery_half, fa_battery_2, fa_battery_quarter, fa_battery_1, fa_battery_empty, fa_battery_0, fa_mouse_pointer, fa_i_cursor, fa_object_group, fa_object_ungroup, fa_sticky_note, fa_sticky_note_o, fa_cc_jcb, fa_cc_diners_club, fa_clone, fa_balance_scale, fa_hourglass_o, fa_hourglass_start, fa_hourglass_1, fa_hourglass_half, fa_hourglass_2, fa_hourglass_end, fa_hourglass_3, fa_hourglass, 
        fa_hand_rock_o, fa_hand_grab_o, fa_hand_paper_o, fa_hand_stop_o, fa_hand_scissors_o, fa_hand_lizard_o, fa_hand_spock_o, fa_hand_pointer_o, fa_hand_peace_o, fa_trademark, fa_registered, fa_creative_commons, fa_gg, fa_gg_circle, fa_tripadvisor, fa_odnoklassniki, fa_odnoklassniki_square, fa_get_pocket, fa_wikipedia_w, fa_safari, fa_chrome, fa_firefox, fa_opera, fa_internet_explorer, fa_television, fa_tv, fa_contao, fa_500px, fa_amazon, fa_calendar_plus_o, fa_calendar_minus_o, fa_calendar_times_o, fa_calendar_check_o, fa_industry, fa_map_pin, 
        fa_map_signs, fa_map_o, fa_map, fa_commenting, fa_commenting_o, fa_houzz, fa_vimeo, fa_black_tie, fa_fonticons, fa_reddit_alien, fa_edge, fa_credit_card_alt, fa_codiepie, fa_modx, fa_fort_awesome, fa_usb, fa_product_hunt, fa_mixcloud, fa_scribd, fa_pause_circle, fa_pause_circle_o, fa_stop_circle, fa_stop_circle_o, fa_shopping_bag, fa_shopping_basket, fa_hashtag, fa_bluetooth, fa_bluetooth_b, fa_percent, fa_gitlab, fa_wpbeginner, fa_wpforms, fa_envira, fa_universal_access, fa_wheelchair_alt, fa_question_circle_o, fa_blind, 
        fa_audio_description, fa_volume_control_phone, fa_braille, fa_assistive_listening_systems, fa_american_sign_language_interpreting, fa_asl_interpreting, fa_deaf, fa_deafness, fa_hard_of_hearing, fa_glide, fa_glide_g, fa_sign_language, fa_signing, fa_low_vision, fa_viadeo, fa_viadeo_square, fa_snapchat, fa_snapchat_ghost, fa_snapchat_square, fa_pied_piper, fa_first_order, fa_yoast, fa_themeisle, fa_google_plus_official, fa_google_plus_circle, fa_font_awesome, fa_fa, fa_handshake_o, fa_envelope_open, fa_envelope_open_o, fa_linode, 
        fa_address_book, fa_address_book_o, fa_address_card, fa_vcard, fa_address_card_o, fa_vcard_o, fa_user_circle, fa_user_circle_o, fa_user_o, fa_id_badge, fa_id_card, fa_drivers_license, fa_id_card_o, fa_drivers_license_o, fa_quora, fa_free_code_camp, fa_telegram, fa_thermometer_full, fa_thermometer_4, fa_thermometer, fa_thermometer_three_quarters, fa_thermometer_3, fa_thermometer_half, fa_thermometer_2, fa_thermometer_quarter, fa_thermometer_1, fa_thermometer_empty, fa_thermometer_0, fa_shower, fa_bath, fa_bathtub, fa_s15, 
        fa_podcast, fa_window_maximize, fa_window_minimize, fa_window_restore, fa_window_close, fa_times_rectangle, fa_window_close_o, fa_times_rectangle_o, fa_bandcamp, fa_grav, fa_etsy, fa_imdb, fa_ravelry, fa_eercast, fa_microchip, fa_snowflake_o, fa_superpowers, fa_wpexplorer, fa_meetup;

        /// <summary>
        /// An explicit static constructor keeps the type from being marked beforefieldinit, so
        /// initialization happens exactly on first access to a member and not at some earlier point
        /// the runtime picks. The runtime runs it at most once and makes other threads wait until
        /// it finishes, so no reader sees a half-filled table. If it threw, every later access
        /// would raise TypeInitializationException. The body only assigns string literals. The
        /// order of the assignments does not matter, since no assignment reads another field.
        /// </summary>
        static ICO()
        {
            fa_glass = "\uF000";
            fa_music = "\uF001";
            fa_search = "\uF002";
            fa_envelope_o = "\uF003";
            fa_heart = "\uF004";
            fa_star = "\uF005";
            fa_star_o = "\uF006";
            fa_user = "\uF007";
            fa_film = "\uF008";
            fa_th_large = "\uF009";
            fa_th = "\uF00A";
            fa_th_list = "\uF00B";
            fa_check = "\uF00C";
            // Three names get the same code 0xF00D. The string == operator compares ordinally, so
            // fa_times == fa_close is true. Equal literals in one assembly are also interned to
            // one instance, so ReferenceEquals on the two fields is true as well, unless one of
            // them is later reassigned.
            fa_times = "\uF00D";
            fa_remove = "\uF00D";
            fa_close = "\uF00D";
            fa_search_plus = "\uF00E";
            // The value 0xF00F is skipped: fa_search_plus takes 0xF00E and fa_search_minus takes
            // 0xF010. Codes are not contiguous, so a glyph cannot be found by adding an index to
            // 0xF000. Counting from 0xF000, the tenth distinct code here is 0xF009, but the
            // sixteenth is 0xF010, not 0xF00F.
            fa_search_minus = "\uF010";
            fa_power_off = "\uF011";
            fa_signal = "\uF012";
            // fa_cog and fa_gear are two names for 0xF013. Code that needs one entry per distinct
            // glyph has to drop such duplicates by value, not by name.
            fa_cog = "\uF013";
            fa_gear = "\uF013";
            fa_trash_o = "\uF014";
            fa_home = "\uF015";
            fa_file_o = "\uF016";
            fa_clock_o = "\uF017";
            fa_road = "\uF018";
            fa_download = "\uF019";
            fa_arrow_circle_o_down = "\uF01A";
            fa_arrow_circle_o_up = "\uF01B";
            fa_inbox = "\uF01C";
            fa_play_circle_o = "\uF01D";
            // fa_repeat and fa_rotate_right share 0xF01E. The next code used is 0xF021, for
            // fa_refresh, so both 0xF01F and 0xF020 are left out.
            fa_repeat = "\uF01E";
            fa_rotate_right = "\uF01E";
            fa_refresh = "\uF021";
            fa_list_alt = "\uF022";
            fa_lock = "\uF023";
            fa_flag = "\uF024";
            fa_headphones = "\uF025";
            fa_volume_off = "\uF026";
            fa_volume_down = "\uF027";
            fa_volume_up = "\uF028";
            fa_qrcode = "\uF029";
            fa_barcode = "\uF02A";
            fa_tag = "\uF02B";
            fa_tags = "\uF02C";
            fa_book = "\uF02D";
            fa_bookmark = "\uF02E";
            fa_print = "\uF02F";
            fa_camera = "\uF030";
            fa_font = "\uF031";
            fa_bold = "\uF032";
            fa_italic = "\uF033";
            fa_text_height = "\uF034";
            fa_text_width = "\uF035";
            fa_align_left = "\uF036";
            fa_align_center = "\uF037";
            fa_align_right = "\uF038";
            fa_align_justify = "\uF039";
            fa_list = "\uF03A";
            // fa_outdent and fa_dedent are aliases for 0xF03B. The paired fa_indent on the next
            // line is 0xF03C, not a shared value.
            fa_outdent = "\uF03B";
            fa_dedent = "\uF03B";
            fa_indent = "\uF03C";
            fa_video_camera = "\uF03D";
            // Three names, fa_picture_o, fa_photo and fa_image, all map to 0xF03E. The value after
            // them is 0xF040, for fa_pencil, so 0xF03F has no name.
            fa_picture_o = "\uF03E";
            fa_photo = "\uF03E";
            fa_image = "\uF03E";
            fa_pencil = "\uF040";
            fa_map_marker = "\uF041";
            fa_adjust = "\uF042";
            fa_tint = "\uF043";
            // fa_pencil_square_o and fa_edit share 0xF044. The pencil square without the _o suffix
            // is a different code, 0xF14B, assigned further down.
            fa_pencil_square_o = "\uF044";
            fa_edit = "\uF044";
            fa_share_square_o = "\uF045";
            fa_check_square_o = "\uF046";
            fa_arrows = "\uF047";
            fa_step_backward = "\uF048";
            fa_fast_backward = "\uF049";
            fa_backward = "\uF04A";
            fa_play = "\uF04B";
            fa_pause = "\uF04C";
            fa_stop = "\uF04D";
            fa_forward = "\uF04E";
            // No name takes 0xF04F, so fa_fast_forward starts again at 0xF050. This gap at a code
            // ending in hex F repeats through the list, for example at 0xF05F, 0xF06F and 0xF07F.
            fa_fast_forward = "\uF050";
            fa_step_forward = "\uF051";
            fa_eject = "\uF052";
            fa_chevron_left = "\uF053";
            fa_chevron_right = "\uF054";
            fa_plus_circle = "\uF055";
            fa_minus_circle = "\uF056";
            fa_times_circle = "\uF057";
            fa_check_circle = "\uF058";
            fa_question_circle = "\uF059";
            fa_info_circle = "\uF05A";
            fa_crosshairs = "\uF05B";
            fa_times_circle_o = "\uF05C";
            fa_check_circle_o = "\uF05D";
            fa_ban = "\uF05E";
            fa_arrow_left = "\uF060";
            fa_arrow_right = "\uF061";
            fa_arrow_up = "\uF062";
            fa_arrow_down = "\uF063";
            // fa_share and fa_mail_forward share 0xF064. The reply names further down, fa_reply
            // and fa_mail_reply, use 0xF112, which is a separate code.
            fa_share = "\uF064";
            fa_mail_forward = "\uF064";
            fa_expand = "\uF065";
            fa_compress = "\uF066";
            fa_plus = "\uF067";
            fa_minus = "\uF068";
            fa_asterisk = "\uF069";
            fa_exclamation_circle = "\uF06A";
            fa_gift = "\uF06B";
            fa_leaf = "\uF06C";
            fa_fire = "\uF06D";
            fa_eye = "\uF06E";
            // After fa_eye at 0xF06E, the code 0xF06F is skipped and fa_eye_slash takes 0xF070.
            fa_eye_slash = "\uF070";
            // fa_exclamation_triangle and fa_warning are aliases for 0xF071. Either one, printed,
            // yields the same single char, 61553 in decimal.
            fa_exclamation_triangle = "\uF071";
            fa_warning = "\uF071";
            fa_plane = "\uF072";
            fa_calendar = "\uF073";
            fa_random = "\uF074";
            fa_comment = "\uF075";
            fa_magnet = "\uF076";
            fa_chevron_up = "\uF077";
            fa_chevron_down = "\uF078";
            fa_retweet = "\uF079";
            fa_shopping_cart = "\uF07A";
            fa_folder = "\uF07B";
            fa_folder_open = "\uF07C";
            fa_arrows_v = "\uF07D";
            fa_arrows_h = "\uF07E";
            // Here the plain name and the _o name share 0xF080. Elsewhere the two forms differ, as
            // with fa_heart at 0xF004 and fa_heart_o at 0xF08A. So the suffix alone does not tell
            // whether two fields hold different glyphs. Only the assigned value does.
            fa_bar_chart = "\uF080";
            fa_bar_chart_o = "\uF080";
            fa_twitter_square = "\uF081";
            fa_facebook_square = "\uF082";
            fa_camera_retro = "\uF083";
            fa_key = "\uF084";
            // fa_cogs and fa_gears share 0xF085, just as the single-gear pair shares 0xF013 above.
            fa_cogs = "\uF085";
            fa_gears = "\uF085";
            fa_comments = "\uF086";
            fa_thumbs_o_up = "\uF087";
            fa_thumbs_o_down = "\uF088";
            fa_star_half = "\uF089";
            fa_heart_o = "\uF08A";
            fa_sign_out = "\uF08B";
            fa_linkedin_square = "\uF08C";
            fa_thumb_tack = "\uF08D";
            fa_external_link = "\uF08E";
            fa_sign_in = "\uF090";
            fa_trophy = "\uF091";
            fa_github_square = "\uF092";
            fa_upload = "\uF093";
            fa_lemon_o = "\uF094";
            fa_phone = "\uF095";
            fa_square_o = "\uF096";
            fa_bookmark_o = "\uF097";
            fa_phone_square = "\uF098";
            fa_twitter = "\uF099";
            // fa_facebook and fa_facebook_f are one code, 0xF09A. fa_facebook_square, at 0xF082,
            // and fa_facebook_official, at 0xF230, are separate glyphs.
            fa_facebook = "\uF09A";
            fa_facebook_f = "\uF09A";
            fa_github = "\uF09B";
            fa_unlock = "\uF09C";
            fa_credit_card = "\uF09D";
            fa_rss = "\uF09E";
            fa_feed = "\uF09E";
            fa_hdd_o = "\uF0A0";
            fa_bullhorn = "\uF0A1";
            // This assignment breaks the ascending order of its neighbours. fa_bell gets 0xF0F3,
            // while the lines around it sit near 0xF0A1 to 0xF0A3. The value 0xF0A2 appears later,
            // for fa_bell_o. Nothing here relies on order, but anyone who reads codes off the line
            // sequence should check these two lines.
            fa_bell = "\uF0F3";
            fa_certificate = "\uF0A3";
            fa_hand_o_right = "\uF0A4";
            fa_hand_o_left = "\uF0A5";
            fa_hand_o_up = "\uF0A6";
            fa_hand_o_down = "\uF0A7";
            fa_arrow_circle_left = "\uF0A8";
            fa_arrow_circle_right = "\uF0A9";
            fa_arrow_circle_up = "\uF0AA";
            fa_arrow_circle_down = "\uF0AB";
            fa_globe = "\uF0AC";
            fa_wrench = "\uF0AD";
            fa_tasks = "\uF0AE";
            fa_filter = "\uF0B0";
            fa_briefcase = "\uF0B1";
            fa_arrows_alt = "\uF0B2";
            // fa_users and fa_group share 0xF0C0. The preceding code is 0xF0B2, for fa_arrows_alt,
            // so 0xF0B3 through 0xF0BF, thirteen values, are all unused.
            fa_users = "\uF0C0";
            fa_group = "\uF0C0";
            fa_link = "\uF0C1";
            fa_chain = "\uF0C1";
            fa_cloud = "\uF0C2";
            fa_flask = "\uF0C3";
            // The alias pairs in this run each map two names to one code: scissors and cut to
            // 0xF0C4, files_o and copy to 0xF0C5, floppy_o and save to 0xF0C7.
            fa_scissors = "\uF0C4";
            fa_cut = "\uF0C4";
            fa_files_o = "\uF0C5";
            fa_copy = "\uF0C5";
            fa_paperclip = "\uF0C6";
            fa_floppy_o = "\uF0C7";
            fa_save = "\uF0C7";
            fa_square = "\uF0C8";
            // Three names, fa_bars, fa_navicon and fa_reorder, give the same one-char string,
            // 0xF0C9.
            fa_bars = "\uF0C9";
            fa_navicon = "\uF0C9";
            fa_reorder = "\uF0C9";
            fa_list_ul = "\uF0CA";
            fa_list_ol = "\uF0CB";
            fa_strikethrough = "\uF0CC";
            fa_underline = "\uF0CD";
            fa_table = "\uF0CE";
            fa_magic = "\uF0D0";
            fa_truck = "\uF0D1";
            fa_pinterest = "\uF0D2";
            fa_pinterest_square = "\uF0D3";
            fa_google_plus_square = "\uF0D4";
            fa_google_plus = "\uF0D5";
            fa_money = "\uF0D6";
            fa_caret_down = "\uF0D7";
            fa_caret_up = "\uF0D8";
            fa_caret_left = "\uF0D9";
            fa_caret_right = "\uF0DA";
            fa_columns = "\uF0DB";
            // fa_sort and fa_unsorted share 0xF0DC. The next four lines pair the direction names:
            // sort_desc with sort_down at 0xF0DD, and sort_asc with sort_up at 0xF0DE.
            fa_sort = "\uF0DC";
            fa_unsorted = "\uF0DC";
            fa_sort_desc = "\uF0DD";
            fa_sort_down = "\uF0DD";
            fa_sort_asc = "\uF0DE";
            fa_sort_up = "\uF0DE";
            fa_envelope = "\uF0E0";
            fa_linkedin = "\uF0E1";
            // fa_undo and fa_rotate_left share 0xF0E2. The opposite rotation, fa_rotate_right, was
            // assigned 0xF01E together with fa_repeat.
            fa_undo = "\uF0E2";
            fa_rotate_left = "\uF0E2";
            fa_gavel = "\uF0E3";
            fa_legal = "\uF0E3";
            fa_tachometer = "\uF0E4";
            fa_dashboard = "\uF0E4";
            fa_comment_o = "\uF0E5";
            fa_comments_o = "\uF0E6";
            fa_bolt = "\uF0E7";
            fa_flash = "\uF0E7";
            fa_sitemap = "\uF0E8";
            fa_umbrella = "\uF0E9";
            fa_clipboard = "\uF0EA";
            fa_paste = "\uF0EA";
            fa_lightbulb_o = "\uF0EB";
            fa_exchange = "\uF0EC";
            fa_cloud_download = "\uF0ED";
            fa_cloud_upload = "\uF0EE";
            fa_user_md = "\uF0F0";
            fa_stethoscope = "\uF0F1";
            fa_suitcase = "\uF0F2";
            // This is the other out-of-order value. fa_bell_o takes 0xF0A2, far below the 0xF0F2
            // and 0xF0F4 around it, and that slot would otherwise be empty in the 0xF0Ax run.
            fa_bell_o = "\uF0A2";
            fa_coffee = "\uF0F4";
            fa_cutlery = "\uF0F5";
            fa_file_text_o = "\uF0F6";
            fa_building_o = "\uF0F7";
            fa_hospital_o = "\uF0F8";
            fa_ambulance = "\uF0F9";
            fa_medkit = "\uF0FA";
            fa_fighter_jet = "\uF0FB";
            fa_beer = "\uF0FC";
            fa_h_square = "\uF0FD";
            fa_plus_square = "\uF0FE";
            // After fa_plus_square at 0xF0FE, 0xF0FF is skipped, and the angle names run 0xF100 to
            // 0xF107 without gaps. Worked: fa_angle_down is 0xF100 + 7 = 0xF107.
            fa_angle_double_left = "\uF100";
            fa_angle_double_right = "\uF101";
            fa_angle_double_up = "\uF102";
            fa_angle_double_down = "\uF103";
            fa_angle_left = "\uF104";
            fa_angle_right = "\uF105";
            fa_angle_up = "\uF106";
            fa_angle_down = "\uF107";
            fa_desktop = "\uF108";
            fa_laptop = "\uF109";
            fa_tablet = "\uF10A";
            fa_mobile = "\uF10B";
            fa_mobile_phone = "\uF10B";
            fa_circle_o = "\uF10C";
            fa_quote_left = "\uF10D";
            fa_quote_right = "\uF10E";
            // 0xF10F is skipped here. Earlier, fa_quote_right took 0xF10E, and fa_spinner
            // continues at 0xF110.
            fa_spinner = "\uF110";
            fa_circle = "\uF111";
            fa_reply = "\uF112";
            fa_mail_reply = "\uF112";
            fa_github_alt = "\uF113";
            fa_folder_o = "\uF114";
            fa_folder_open_o = "\uF115";
            // Both 0xF116 and 0xF117 are unused. fa_folder_open_o ends at 0xF115, and the face
            // names start at 0xF118.
            fa_smile_o = "\uF118";
            fa_frown_o = "\uF119";
            fa_meh_o = "\uF11A";
            fa_gamepad = "\uF11B";
            fa_keyboard_o = "\uF11C";
            fa_flag_o = "\uF11D";
            fa_flag_checkered = "\uF11E";
            fa_terminal = "\uF120";
            fa_code = "\uF121";
            fa_reply_all = "\uF122";
            fa_mail_reply_all = "\uF122";
            // Three names share 0xF123: fa_star_half_o, fa_star_half_empty and fa_star_half_full.
            // fa_star_half on its own is 0xF089.
            fa_star_half_o = "\uF123";
            fa_star_half_empty = "\uF123";
            fa_star_half_full = "\uF123";
            fa_location_arrow = "\uF124";
            fa_crop = "\uF125";
            fa_code_fork = "\uF126";
            fa_chain_broken = "\uF127";
            fa_unlink = "\uF127";
            fa_question = "\uF128";
            fa_info = "\uF129";
            fa_exclamation = "\uF12A";
            fa_superscript = "\uF12B";
            fa_subscript = "\uF12C";
            fa_eraser = "\uF12D";
            fa_puzzle_piece = "\uF12E";
            fa_microphone = "\uF130";
            fa_microphone_slash = "\uF131";
            fa_shield = "\uF132";
            fa_calendar_o = "\uF133";
            fa_fire_extinguisher = "\uF134";
            fa_rocket = "\uF135";
            fa_maxcdn = "\uF136";
            fa_chevron_circle_left = "\uF137";
            fa_chevron_circle_right = "\uF138";
            fa_chevron_circle_up = "\uF139";
            fa_chevron_circle_down = "\uF13A";
            fa_html5 = "\uF13B";
            fa_css3 = "\uF13C";
            fa_anchor = "\uF13D";
            fa_unlock_alt = "\uF13E";
            // fa_bullseye starts at 0xF140 after 0xF13F is skipped. fa_unlock_alt took 0xF13E just
            // above.
            fa_bullseye = "\uF140";
            fa_ellipsis_h = "\uF141";
            fa_ellipsis_v = "\uF142";
            fa_rss_square = "\uF143";
            fa_play_circle = "\uF144";
            fa_ticket = "\uF145";
            fa_minus_square = "\uF146";
            fa_minus_square_o = "\uF147";
            fa_level_up = "\uF148";
            fa_level_down = "\uF149";
            fa_check_square = "\uF14A";
            fa_pencil_square = "\uF14B";
            fa_external_link_square = "\uF14C";
            fa_share_square = "\uF14D";
            fa_compass = "\uF14E";
            // Each of the three caret-square names here is paired with a toggle alias: down with
            // 0xF150, up with 0xF151, right with 0xF152. The left pair comes much later, at
            // 0xF191.
            fa_caret_square_o_down = "\uF150";
            fa_toggle_down = "\uF150";
            fa_caret_square_o_up = "\uF151";
            fa_toggle_up = "\uF151";
            fa_caret_square_o_right = "\uF152";
            fa_toggle_right = "\uF152";
            // The currency block maps one or more names to each code from 0xF153 to 0xF15A. fa_eur
            // and fa_euro share 0xF153, and fa_gbp stands alone at 0xF154.
            fa_eur = "\uF153";
            fa_euro = "\uF153";
            fa_gbp = "\uF154";
            fa_usd = "\uF155";
            fa_dollar = "\uF155";
            fa_inr = "\uF156";
            fa_rupee = "\uF156";
            fa_jpy = "\uF157";
            // Four names, fa_jpy, fa_cny, fa_rmb and fa_yen, all resolve to the same one-char
            // string, 0xF157. Equality checks among any two of them are therefore true.
            fa_cny = "\uF157";
            fa_rmb = "\uF157";
            fa_yen = "\uF157";
            // fa_rub, fa_ruble and fa_rouble are three spellings for one code, 0xF158.
            fa_rub = "\uF158";
            fa_ruble = "\uF158";
            fa_rouble = "\uF158";
            fa_krw = "\uF159";
            fa_won = "\uF159";
            fa_btc = "\uF15A";
            fa_bitcoin = "\uF15A";
            fa_file = "\uF15B";
            fa_file_text = "\uF15C";
            fa_sort_alpha_asc = "\uF15D";
            fa_sort_alpha_desc = "\uF15E";
            // After the alphabetic sorts at 0xF15D and 0xF15E, 0xF15F is skipped, and the amount
            // and numeric sorts fill 0xF160 to 0xF163 in asc/desc pairs.
            fa_sort_amount_asc = "\uF160";
            fa_sort_amount_desc = "\uF161";
            fa_sort_numeric_asc = "\uF162";
            fa_sort_numeric_desc = "\uF163";
            fa_thumbs_up = "\uF164";
            fa_thumbs_down = "\uF165";
            fa_youtube_square = "\uF166";
            fa_youtube = "\uF167";
            fa_xing = "\uF168";
            fa_xing_square = "\uF169";
            fa_youtube_play = "\uF16A";
            fa_dropbox = "\uF16B";
            fa_stack_overflow = "\uF16C";
            fa_instagram = "\uF16D";
            fa_flickr = "\uF16E";
            fa_adn = "\uF170";
            fa_bitbucket = "\uF171";
            fa_bitbucket_square = "\uF172";
            fa_tumblr = "\uF173";
            fa_tumblr_square = "\uF174";
            fa_long_arrow_down = "\uF175";
            fa_long_arrow_up = "\uF176";
            fa_long_arrow_left = "\uF177";
            fa_long_arrow_right = "\uF178";
            fa_apple = "\uF179";
            fa_windows = "\uF17A";
            fa_android = "\uF17B";
            fa_linux = "\uF17C";
            fa_dribbble = "\uF17D";
            fa_skype = "\uF17E";
            fa_foursquare = "\uF180";
            fa_trello = "\uF181";
            fa_female = "\uF182";
            fa_male = "\uF183";
            fa_gratipay = "\uF184";
            fa_gittip = "\uF184";
            fa_sun_o = "\uF185";
            fa_moon_o = "\uF186";
            fa_archive = "\uF187";
            fa_bug = "\uF188";
            fa_vk = "\uF189";
            fa_weibo = "\uF18A";
            fa_renren = "\uF18B";
            fa_pagelines = "\uF18C";
            fa_stack_exchange = "\uF18D";
            fa_arrow_circle_o_right = "\uF18E";
            fa_arrow_circle_o_left = "\uF190";
            fa_caret_square_o_left = "\uF191";
            fa_toggle_left = "\uF191";
            fa_dot_circle_o = "\uF192";
            fa_wheelchair = "\uF193";
            fa_vimeo_square = "\uF194";
            fa_try = "\uF195";
            fa_turkish_lira = "\uF195";
            fa_plus_square_o = "\uF196";
            fa_space_shuttle = "\uF197";
            fa_slack = "\uF198";
            fa_envelope_square = "\uF199";
            fa_wordpress = "\uF19A";
            fa_openid = "\uF19B";
            // fa_university, fa_institution and fa_bank all hold 0xF19C. fa_graduation_cap and
            // fa_mortar_board on the next lines share 0xF19D.
            fa_university = "\uF19C";
            fa_institution = "\uF19C";
            fa_bank = "\uF19C";
            fa_graduation_cap = "\uF19D";
            fa_mortar_board = "\uF19D";
            fa_yahoo = "\uF19E";
            fa_google = "\uF1A0";
            fa_reddit = "\uF1A1";
            fa_reddit_square = "\uF1A2";
            fa_stumbleupon_circle = "\uF1A3";
            fa_stumbleupon = "\uF1A4";
            fa_delicious = "\uF1A5";
            fa_digg = "\uF1A6";
            fa_pied_piper_pp = "\uF1A7";
            fa_pied_piper_alt = "\uF1A8";
            fa_drupal = "\uF1A9";
            fa_joomla = "\uF1AA";
            fa_language = "\uF1AB";
            fa_fax = "\uF1AC";
            fa_building = "\uF1AD";
            fa_child = "\uF1AE";
            // The code 0xF1AF has no name, so fa_paw takes 0xF1B0 after fa_child at 0xF1AE.
            fa_paw = "\uF1B0";
            fa_spoon = "\uF1B1";
            fa_cube = "\uF1B2";
            fa_cubes = "\uF1B3";
            fa_behance = "\uF1B4";
            fa_behance_square = "\uF1B5";
            fa_steam = "\uF1B6";
            fa_steam_square = "\uF1B7";
            fa_recycle = "\uF1B8";
            // fa_car and fa_automobile share 0xF1B9, and fa_taxi and fa_cab share 0xF1BA.
            fa_car = "\uF1B9";
            fa_automobile = "\uF1B9";
            fa_taxi = "\uF1BA";
            fa_cab = "\uF1BA";
            fa_tree = "\uF1BB";
            fa_spotify = "\uF1BC";
            fa_deviantart = "\uF1BD";
            fa_soundcloud = "\uF1BE";
            fa_database = "\uF1C0";
            fa_file_pdf_o = "\uF1C1";
            fa_file_word_o = "\uF1C2";
            fa_file_excel_o = "\uF1C3";
            fa_file_powerpoint_o = "\uF1C4";
            // The file-type names form alias groups. image, photo and picture share 0xF1C5.
            // archive and zip share 0xF1C6. audio and sound share 0xF1C7. video and movie share
            // 0xF1C8.
            fa_file_image_o = "\uF1C5";
            fa_file_photo_o = "\uF1C5";
            fa_file_picture_o = "\uF1C5";
            fa_file_archive_o = "\uF1C6";
            fa_file_zip_o = "\uF1C6";
            fa_file_audio_o = "\uF1C7";
            fa_file_sound_o = "\uF1C7";
            fa_file_video_o = "\uF1C8";
            fa_file_movie_o = "\uF1C8";
            fa_file_code_o = "\uF1C9";
            fa_vine = "\uF1CA";
            fa_codepen = "\uF1CB";
            fa_jsfiddle = "\uF1CC";
            // Five names, from fa_life_ring to fa_support, map to 0xF1CD. Code that builds a
            // lookup keyed by value would see five collisions here.
            fa_life_ring = "\uF1CD";
            fa_life_bouy = "\uF1CD";
            fa_life_buoy = "\uF1CD";
            fa_life_saver = "\uF1CD";
            fa_support = "\uF1CD";
            fa_circle_o_notch = "\uF1CE";
            // fa_rebel, fa_ra and fa_resistance share 0xF1D0, which follows 0xF1CE because 0xF1CF
            // is skipped. fa_empire and fa_ge share 0xF1D1.
            fa_rebel = "\uF1D0";
            fa_ra = "\uF1D0";
            fa_resistance = "\uF1D0";
            fa_empire = "\uF1D1";
            fa_ge = "\uF1D1";
            fa_git_square = "\uF1D2";
            fa_git = "\uF1D3";
            // Three names share 0xF1D4. The unsuffixed fa_y_combinator and fa_yc use a different
            // code, 0xF23B.
            fa_hacker_news = "\uF1D4";
            fa_y_combinator_square = "\uF1D4";
            fa_yc_square = "\uF1D4";
            fa_tencent_weibo = "\uF1D5";
            fa_qq = "\uF1D6";
            fa_weixin = "\uF1D7";
            fa_wechat = "\uF1D7";
            // Here the _o form is a separate code, unlike the bar chart pair. fa_paper_plane and
            // fa_send are 0xF1D8, while their _o aliases are 0xF1D9.
            fa_paper_plane = "\uF1D8";
            fa_send = "\uF1D8";
            fa_paper_plane_o = "\uF1D9";
            fa_send_o = "\uF1D9";
            fa_history = "\uF1DA";
            fa_circle_thin = "\uF1DB";
            fa_header = "\uF1DC";
            fa_paragraph = "\uF1DD";
            fa_sliders = "\uF1DE";
            fa_share_alt = "\uF1E0";
            fa_share_alt_square = "\uF1E1";
            fa_bomb = "\uF1E2";
            fa_futbol_o = "\uF1E3";
            fa_soccer_ball_o = "\uF1E3";
            fa_tty = "\uF1E4";
            fa_binoculars = "\uF1E5";
            fa_plug = "\uF1E6";
            fa_slideshare = "\uF1E7";
            fa_twitch = "\uF1E8";
            fa_yelp = "\uF1E9";
            fa_newspaper_o = "\uF1EA";
            fa_wifi = "\uF1EB";
            fa_calculator = "\uF1EC";
            fa_paypal = "\uF1ED";
            fa_google_wallet = "\uF1EE";
            fa_cc_visa = "\uF1F0";
            fa_cc_mastercard = "\uF1F1";
            fa_cc_discover = "\uF1F2";
            fa_cc_amex = "\uF1F3";
            fa_cc_paypal = "\uF1F4";
            fa_cc_stripe = "\uF1F5";
            fa_bell_slash = "\uF1F6";
            fa_bell_slash_o = "\uF1F7";
            fa_trash = "\uF1F8";
            fa_copyright = "\uF1F9";
            fa_at = "\uF1FA";
            fa_eyedropper = "\uF1FB";
            fa_paint_brush = "\uF1FC";
            fa_birthday_cake = "\uF1FD";
            fa_area_chart = "\uF1FE";
            fa_pie_chart = "\uF200";
            fa_line_chart = "\uF201";
            fa_lastfm = "\uF202";
            fa_lastfm_square = "\uF203";
            fa_toggle_off = "\uF204";
            fa_toggle_on = "\uF205";
            fa_bicycle = "\uF206";
            fa_bus = "\uF207";
            fa_ioxhost = "\uF208";
            fa_angellist = "\uF209";
            fa_cc = "\uF20A";
            // fa_ils, fa_shekel and fa_sheqel are three names for 0xF20B.
            fa_ils = "\uF20B";
            fa_shekel = "\uF20B";
            fa_sheqel = "\uF20B";
            fa_meanpath = "\uF20C";
            fa_buysellads = "\uF20D";
            fa_connectdevelop = "\uF20E";
            fa_dashcube = "\uF210";
            fa_forumbee = "\uF211";
            fa_leanpub = "\uF212";
            fa_sellsy = "\uF213";
            fa_shirtsinbulk = "\uF214";
            fa_simplybuilt = "\uF215";
            fa_skyatlas = "\uF216";
            fa_cart_plus = "\uF217";
            fa_cart_arrow_down = "\uF218";
            fa_diamond = "\uF219";
            fa_ship = "\uF21A";
            fa_user_secret = "\uF21B";
            fa_motorcycle = "\uF21C";
            fa_street_view = "\uF21D";
            fa_heartbeat = "\uF21E";
            // Both 0xF21F and 0xF220 are unused. fa_heartbeat is 0xF21E, and fa_venus resumes at
            // 0xF221.
            fa_venus = "\uF221";
            fa_mars = "\uF222";
            fa_mercury = "\uF223";
            // fa_transgender and fa_intersex share 0xF224, while fa_transgender_alt is a separate
            // glyph at 0xF225.
            fa_transgender = "\uF224";
            fa_intersex = "\uF224";
            fa_transgender_alt = "\uF225";
            fa_venus_double = "\uF226";
            fa_mars_double = "\uF227";
            fa_venus_mars = "\uF228";
            fa_mars_stroke = "\uF229";
            fa_mars_stroke_v = "\uF22A";
            fa_mars_stroke_h = "\uF22B";
            fa_neuter = "\uF22C";
            fa_genderless = "\uF22D";
            // The codes 0xF22E and 0xF22F are skipped, so fa_facebook_official starts at 0xF230
            // after fa_genderless at 0xF22D.
            fa_facebook_official = "\uF230";
            fa_pinterest_p = "\uF231";
            fa_whatsapp = "\uF232";
            fa_server = "\uF233";
            fa_user_plus = "\uF234";
            fa_user_times = "\uF235";
            // fa_bed and fa_hotel share 0xF236. fa_y_combinator and fa_yc below share 0xF23B.
            fa_bed = "\uF236";
            fa_hotel = "\uF236";
            fa_viacoin = "\uF237";
            fa_train = "\uF238";
            fa_subway = "\uF239";
            fa_medium = "\uF23A";
            fa_y_combinator = "\uF23B";
            fa_yc = "\uF23B";
            fa_optin_monster = "\uF23C";
            fa_opencart = "\uF23D";
            fa_expeditedssl = "\uF23E";
            // In the battery group, the number suffix falls as the code rises, so battery_n is
            // 0xF244 - n. Worked: battery_3 = 0xF244 - 3 = 0xF241, which matches three_quarters.
            // battery_0 is 0xF244, which matches empty. fa_battery without a number is the same as
            // full, 0xF240.
            fa_battery_full = "\uF240";
            fa_battery_4 = "\uF240";
            fa_battery = "\uF240";
            fa_battery_three_quarters = "\uF241";
            fa_battery_3 = "\uF241";
            fa_battery_half = "\uF242";
            fa_battery_2 = "\uF242";
            fa_battery_quarter = "\uF243";
            fa_battery_1 = "\uF243";
            fa_battery_empty = "\uF244";
            fa_battery_0 = "\uF244";
            fa_mouse_pointer = "\uF245";
            fa_i_cursor = "\uF246";
            fa_object_group = "\uF247";
            fa_object_ungroup = "\uF248";
            fa_sticky_note = "\uF249";
            fa_sticky_note_o = "\uF24A";
            fa_cc_jcb = "\uF24B";
            fa_cc_diners_club = "\uF24C";
            fa_clone = "\uF24D";
            fa_balance_scale = "\uF24E";
            // In the hourglass group, the suffix rises with the code, so hourglass_n is 0xF250 +
            // n. Worked: hourglass_2 = 0xF250 + 2 = 0xF252, the same as hourglass_half.
            // hourglass_o at 0xF250 and plain hourglass at 0xF254 have no numbered alias.
            fa_hourglass_o = "\uF250";
            fa_hourglass_start = "\uF251";
            fa_hourglass_1 = "\uF251";
            fa_hourglass_half = "\uF252";
            fa_hourglass_2 = "\uF252";
            fa_hourglass_end = "\uF253";
            fa_hourglass_3 = "\uF253";
            fa_hourglass = "\uF254";
            // Each of the first two hand pairs shares a code, rock and grab at 0xF255, and paper
            // and stop at 0xF256. The remaining hand names are one per code up to 0xF25B.
            fa_hand_rock_o = "\uF255";
            fa_hand_grab_o = "\uF255";
            fa_hand_paper_o = "\uF256";
            fa_hand_stop_o = "\uF256";
            fa_hand_scissors_o = "\uF257";
            fa_hand_lizard_o = "\uF258";
            fa_hand_spock_o = "\uF259";
            fa_hand_pointer_o = "\uF25A";
            fa_hand_peace_o = "\uF25B";
            fa_trademark = "\uF25C";
            fa_registered = "\uF25D";
            fa_creative_commons = "\uF25E";
            // 0xF25F has no name, and fa_gg resumes at 0xF260 after fa_creative_commons at 0xF25E.
            fa_gg = "\uF260";
            fa_gg_circle = "\uF261";
            fa_tripadvisor = "\uF262";
            fa_odnoklassniki = "\uF263";
            fa_odnoklassniki_square = "\uF264";
            fa_get_pocket = "\uF265";
            fa_wikipedia_w = "\uF266";
            fa_safari = "\uF267";
            fa_chrome = "\uF268";
            fa_firefox = "\uF269";
            fa_opera = "\uF26A";
            fa_internet_explorer = "\uF26B";
            // fa_television and fa_tv share 0xF26C.
            fa_television = "\uF26C";
            fa_tv = "\uF26C";
            fa_contao = "\uF26D";
            // The fa_ prefix is what makes this a legal C# identifier, since a name cannot start
            // with the digit 5.
            fa_500px = "\uF26E";
            // 0xF26F is skipped, and fa_amazon takes 0xF270. The calendar variants then take
            // 0xF271 to 0xF274 in order plus, minus, times, check.
            fa_amazon = "\uF270";
            fa_calendar_plus_o = "\uF271";
            fa_calendar_minus_o = "\uF272";
            fa_calendar_times_o = "\uF273";
            fa_calendar_check_o = "\uF274";
            fa_industry = "\uF275";
            fa_map_pin = "\uF276";
            fa_map_signs = "\uF277";
            fa_map_o = "\uF278";
            fa_map = "\uF279";
            fa_commenting = "\uF27A";
            fa_commenting_o = "\uF27B";
            fa_houzz = "\uF27C";
            fa_vimeo = "\uF27D";
            fa_black_tie = "\uF27E";
            fa_fonticons = "\uF280";
            fa_reddit_alien = "\uF281";
            fa_edge = "\uF282";
            fa_credit_card_alt = "\uF283";
            fa_codiepie = "\uF284";
            fa_modx = "\uF285";
            fa_fort_awesome = "\uF286";
            fa_usb = "\uF287";
            fa_product_hunt = "\uF288";
            fa_mixcloud = "\uF289";
            fa_scribd = "\uF28A";
            fa_pause_circle = "\uF28B";
            fa_pause_circle_o = "\uF28C";
            fa_stop_circle = "\uF28D";
            fa_stop_circle_o = "\uF28E";
            // After the stop circles end at 0xF28E, 0xF28F is skipped, and fa_shopping_bag
            // continues at 0xF290.
            fa_shopping_bag = "\uF290";
            fa_shopping_basket = "\uF291";
            fa_hashtag = "\uF292";
            fa_bluetooth = "\uF293";
            fa_bluetooth_b = "\uF294";
            fa_percent = "\uF295";
            fa_gitlab = "\uF296";
            fa_wpbeginner = "\uF297";
            fa_wpforms = "\uF298";
            fa_envira = "\uF299";
            fa_universal_access = "\uF29A";
            fa_wheelchair_alt = "\uF29B";
            fa_question_circle_o = "\uF29C";
            fa_blind = "\uF29D";
            fa_audio_description = "\uF29E";
            // 0xF29F is skipped between fa_audio_description at 0xF29E and fa_volume_control_phone
            // at 0xF2A0.
            fa_volume_control_phone = "\uF2A0";
            fa_braille = "\uF2A1";
            fa_assistive_listening_systems = "\uF2A2";
            // The long name and fa_asl_interpreting share 0xF2A3. The next three lines put
            // fa_deaf, fa_deafness and fa_hard_of_hearing all on 0xF2A4.
            fa_american_sign_language_interpreting = "\uF2A3";
            fa_asl_interpreting = "\uF2A3";
            fa_deaf = "\uF2A4";
            fa_deafness = "\uF2A4";
            fa_hard_of_hearing = "\uF2A4";
            fa_glide = "\uF2A5";
            fa_glide_g = "\uF2A6";
            fa_sign_language = "\uF2A7";
            fa_signing = "\uF2A7";
            fa_low_vision = "\uF2A8";
            fa_viadeo = "\uF2A9";
            fa_viadeo_square = "\uF2AA";
            fa_snapchat = "\uF2AB";
            fa_snapchat_ghost = "\uF2AC";
            fa_snapchat_square = "\uF2AD";
            fa_pied_piper = "\uF2AE";
            // 0xF2AF is skipped, and fa_first_order takes 0xF2B0 after fa_pied_piper at 0xF2AE.
            fa_first_order = "\uF2B0";
            fa_yoast = "\uF2B1";
            fa_themeisle = "\uF2B2";
            fa_google_plus_official = "\uF2B3";
            fa_google_plus_circle = "\uF2B3";
            fa_font_awesome = "\uF2B4";
            // fa_font_awesome and fa_fa are both 0xF2B4. Likewise, the two google_plus names just
            // above share 0xF2B3.
            fa_fa = "\uF2B4";
            fa_handshake_o = "\uF2B5";
            fa_envelope_open = "\uF2B6";
            fa_envelope_open_o = "\uF2B7";
            fa_linode = "\uF2B8";
            fa_address_book = "\uF2B9";
            fa_address_book_o = "\uF2BA";
            // Each card name has a vcard alias: fa_address_card and fa_vcard are 0xF2BB, and their
            // _o forms are 0xF2BC.
            fa_address_card = "\uF2BB";
            fa_vcard = "\uF2BB";
            fa_address_card_o = "\uF2BC";
            fa_vcard_o = "\uF2BC";
            fa_user_circle = "\uF2BD";
            fa_user_circle_o = "\uF2BE";
            // fa_user_o takes 0xF2C0 because 0xF2BF is skipped. It is a different code from
            // fa_user at 0xF007.
            fa_user_o = "\uF2C0";
            fa_id_badge = "\uF2C1";
            // fa_id_card and fa_drivers_license share 0xF2C2, and their _o forms share 0xF2C3.
            fa_id_card = "\uF2C2";
            fa_drivers_license = "\uF2C2";
            fa_id_card_o = "\uF2C3";
            fa_drivers_license_o = "\uF2C3";
            fa_quora = "\uF2C4";
            fa_free_code_camp = "\uF2C5";
            fa_telegram = "\uF2C6";
            // The thermometer suffix falls as the code rises, so thermometer_n is 0xF2CB - n.
            // Worked: thermometer_4 = 0xF2CB - 4 = 0xF2C7, the same as full and plain
            // fa_thermometer. thermometer_0 = 0xF2CB, the same as empty.
            fa_thermometer_full = "\uF2C7";
            fa_thermometer_4 = "\uF2C7";
            fa_thermometer = "\uF2C7";
            fa_thermometer_three_quarters = "\uF2C8";
            fa_thermometer_3 = "\uF2C8";
            fa_thermometer_half = "\uF2C9";
            fa_thermometer_2 = "\uF2C9";
            fa_thermometer_quarter = "\uF2CA";
            fa_thermometer_1 = "\uF2CA";
            fa_thermometer_empty = "\uF2CB";
            fa_thermometer_0 = "\uF2CB";
            fa_shower = "\uF2CC";
            // fa_bath, fa_bathtub and fa_s15 all map to 0xF2CD.
            fa_bath = "\uF2CD";
            fa_bathtub = "\uF2CD";
            fa_s15 = "\uF2CD";
            fa_podcast = "\uF2CE";
            // 0xF2CF is skipped, and the window names start at 0xF2D0. The two close variants each
            // get a times_rectangle alias, at 0xF2D3 and 0xF2D4.
            fa_window_maximize = "\uF2D0";
            fa_window_minimize = "\uF2D1";
            fa_window_restore = "\uF2D2";
            fa_window_close = "\uF2D3";
            fa_times_rectangle = "\uF2D3";
            fa_window_close_o = "\uF2D4";
            fa_times_rectangle_o = "\uF2D4";
            fa_bandcamp = "\uF2D5";
            fa_grav = "\uF2D6";
            fa_etsy = "\uF2D7";
            fa_imdb = "\uF2D8";
            fa_ravelry = "\uF2D9";
            fa_eercast = "\uF2DA";
            fa_microchip = "\uF2DB";
            fa_snowflake_o = "\uF2DC";
            fa_superpowers = "\uF2DD";
            fa_wpexplorer = "\uF2DE";
            // This is the highest code assigned, 0xF2E0, reached after 0xF2DF is skipped. All
            // values here lie between 0xF000 and 0xF2E0, inside the Private Use Area (U+E000 to
            // U+F8FF). That area has no standard meaning, so what each string shows depends only
            // on the font used to draw it.
            fa_meetup = "\uF2E0";
        }
    }
}
