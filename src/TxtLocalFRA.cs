/*
 * Serves a fixed table of Russian-language game text to other scripts, which ask for a string by
 * section number and slot number. The table has nine sections of up to one hundred slots each and
 * is filled lazily: GetText, GetMaxPartition and GetMaxIndex each call Init on first use. Init
 * clears every slot to the empty string and then writes the literal texts. GetMaxPartition and
 * GetMaxIndex report the highest usable section and slot, so a loop can be bounded before it
 * fetches each entry with GetText, which turns any out-of-range pair into an empty string rather
 * than an exception. The per-section counts in GetMaxIndex are written by hand and must follow the
 * entries written in Init.
 */
using UnityEngine;

/// <summary>
/// Has no Unity callbacks, so nothing loads when the component starts up; the first call to any of
/// its public getters does the loading.
/// </summary>
public class TxtLocalFRA : MonoBehaviour {

    /// <summary>
    /// Set by Init before the table is filled. While it is false, each public getter calls Init
    /// once. It is only ever set to true, so the getters never reload, but calling Init directly
    /// rebuilds every slot again.
    /// </summary>
    private bool flag_init_current_array = false;
    /// <summary>
    /// Section count. It must not exceed the first dimension of strTextLocal, because Init loops up
    /// to it and would throw an IndexOutOfRangeException if it were larger. GetMaxPartition reports
    /// it minus one, so 9 gives 8.
    /// </summary>
    private int nLengthPartition = 9;
    /// <summary>
    /// Slots per section. It must not exceed the second dimension of strTextLocal, for the same
    /// reason as the section count. GetText rejects any index at or above it, so index 100 returns
    /// the empty string.
    /// </summary>
    private int nLengthIndex = 100;

    /// <summary>
    /// Indexed by section, then slot: 9 by 100, so 900 strings in all. Array elements start as
    /// null, which is why Init overwrites every cell with the empty string before assigning the
    /// texts. Without that, unused slots such as section 6 slot 5 would come back as null.
    /// </summary>
    private string[,] strTextLocal = new string[9, 100];

    /// <summary>
    /// Returns the text at the given section and slot. Both must fall inside 0 to 8 and 0 to 99.
    /// For example, GetText(4, 0) returns the first tower name, while GetText(9, 0) or GetText(0,
    /// -1) returns the empty string. A slot inside the range that Init never assigns also returns
    /// the empty string, left there by the clearing loop.
    /// </summary>
    public string GetText(int partition, int index)
    {
        // Lazy load on first access, so callers need not call Init themselves.
        if(!flag_init_current_array)
            Init();

        // The test uses the two length fields rather than the array's own bounds. Those fields
        // must therefore stay within the array's dimensions, or an index could pass this test and
        // still throw.
        if( (partition >= 0) && partition < nLengthPartition && index >= 0 && index < nLengthIndex)
            return strTextLocal[partition, index];
        // Out-of-range requests end here, so the caller gets empty text instead of an
        // IndexOutOfRangeException.
        return string.Empty;
    }
    /// <summary>
    /// Returns the highest valid section number, 8 with the current sizes. Sections run from 0 up
    /// to this value inclusive.
    /// </summary>
    public int GetMaxPartition()
    {
        if(!flag_init_current_array)
            Init();

        // Derived from the length field, not from what is filled. Section 7, which GetMaxIndex
        // reports as having no entries, is therefore still inside this range.
        return (nLengthPartition-1);
    }
    /// <summary>
    /// Returns the highest filled slot number in a section, taken from hand-kept counts rather than
    /// from the array. A result of -1 means there is nothing to read, so a loop from 0 to the
    /// result inclusive runs zero times. This happens for section 7 and for any section number
    /// other than 0 to 6 and 8.
    /// </summary>
    public int GetMaxIndex(int partition)
    {
        if(!flag_init_current_array)
            Init();

        // Stays 0 when the section fails the range test below, which then leads to a return of -1.
        int max_index = 0;
        // This test compares the section with nLengthIndex. Numbers from 9 to 99 enter the block
        // and end in the final else, while negatives and numbers from 100 up skip it. Both paths
        // give -1.
        if( (partition >= 0) && (partition < nLengthIndex) )
        {
            // Every branch below overwrites this value, so 100 is never returned.
            max_index = nLengthIndex;

            if(partition == 0)
            {
                // Section 0 holds 13 hints, in slots 0 to 12.
                max_index = 13;
            }
            else if(partition == 1)
            {
                // Section 1 holds 21 prompts and warnings, in slots 0 to 20.
                max_index = 21;
            }
            else if(partition == 2)
            {
                // Section 2 holds 12 levels as title and story pairs, so 24 slots. Level n,
                // counted from 0, has its title at 2n and its story at 2n+1; level 11 uses slots
                // 22 and 23.
                max_index = 24;
            }
            else if(partition == 3)
            {
                // Section 3 holds 36 slots of building texts. Eight buildings come as name, story
                // and effect triples in slots 0 to 23, then six come as name and story pairs in
                // slots 24 to 35.
                max_index = 36;
            }
            else if(partition == 4)
            {
                // Section 4 holds 42 towers as name and description pairs, so 84 slots. Tower n
                // sits at 2n and 2n+1, so slot 42 is the name of tower 21.
                max_index = 84;
            }
            else if(partition == 5)
            {
                // Section 5 holds 30 enemies as name, story and traits triples, so 90 slots. Enemy
                // n starts at 3n, so enemy 29 runs from slot 87 to 89. Several of the traits slots
                // hold the empty string.
                max_index = 90;
            }
            else if(partition == 6)
            {
                // Section 6 holds 5 short titles, in slots 0 to 4.
                max_index = 5;
            }
            else if(partition == 7)
            {
                // Section 7 is reported as empty, giving -1, even though Init writes eleven empty
                // strings into slots 0 to 10. GetText can still read those slots and returns the
                // empty string.
                max_index = 0;
            }
            else if(partition == 8)
            {
                // Section 8 is counted as 39 slots, giving a highest slot of 38. Init writes slots
                // 0 to 37, so slot 38 holds the empty string left by the clearing loop.
                max_index = 39;
            }
            else
            {
                // Section numbers 9 to 99 reach this branch.
                max_index = 0;
            }
        } 

        // Turns the count into the highest slot number. For example, section 0 gives 13 - 1 = 12
        // and section 5 gives 90 - 1 = 89.
        return (max_index-1);
    }

    /// <summary>
    /// Builds the whole table. It first writes the empty string into all 900 cells, then assigns
    /// each text literal, so any slot not named below reads as empty. It is public, so it can be
    /// called ahead of time to avoid the cost on the first lookup. Calling it again rebuilds the
    /// same contents.
    /// </summary>
    public void Init()
    {
        // The flag is set before filling. The filling then runs to the end without returning, and
        // the getters only check the flag before they read.
        flag_init_current_array = true;

        // Clears every cell within the two length fields, which match the array's dimensions,
        // replacing the default null.
        for(int i=0; i<nLengthPartition; i++)
        {
            for(int j=0; j<nLengthIndex; j++)
                strTextLocal[i,j] = string.Empty;
        }


        // Section 0 holds gameplay hints, one per slot, with line breaks written as \n so each
        // hint spreads over several lines.
        strTextLocal[0,0] = "Чем выше уровень башни,\nтем меньше золотых монет \nона приносит";
        strTextLocal[0,1] = "Чем дальше вы от Великой Cтолицы,\n тем дороже спец. способности в бою";
        strTextLocal[0,2] = "Чем больше территорий отвоёванно,\n тем больше налогов поступает в казну.";
        strTextLocal[0,3] = "Значение брони вычитается из урона,\n наносимого механическими башнями";
        strTextLocal[0,4] = "Магический щит уменьшает вред,\n наносимый магическими башнями";
        strTextLocal[0,5] = "Прохождение режимов\n \"Кристаллы\" и \"Казна\" \nувеличивает ваши шансы на победу";
        strTextLocal[0,6] = "Несколько башен низкого уровня \nприносят больше монет,\n чем одна башня высокого уровня";
        strTextLocal[0,7] = "Все спец. способности \nактивируются перетаскиванием";
        strTextLocal[0,8] = "Восстановление зданий в Столице существенно\nвлияет на вашу боевую эффективность.\nПробуйте разные комбинации!";
        strTextLocal[0,9] = "Вы можете бесплатно разобрать башню \nна элементы в любой момент боя";
        strTextLocal[0,10] = "Доступ к новым башням\n открывается после их изучения\n в Либрариуме";
        strTextLocal[0,11] = "Режим \"Казна\" \nпроходится без поддержки\n из Великой Столицы";
        strTextLocal[0,12] = "Восстановленные в Столице здания\nможно разобрать, вернув\nвсе потраченные кристаллы";


        // Section 1 holds short messages for refused actions and confirmations, such as lacking
        // coins or leaving a battle. Slots 18 and 19 are bare names that also appear among the
        // building names in section 3.
        strTextLocal[1,0] = "Для изучения этой башни необходимо восстановить школу магии";
        strTextLocal[1,1] = "Для изучения этой башни необходимо восстановить завод";
        strTextLocal[1,2] = "Сперва изучите предыдущую башню";
        strTextLocal[1,3] = "В казне недостаточно слитков для изучения";
        strTextLocal[1,4] = "Необходимо больше кристаллов силы";
        strTextLocal[1,5] = "Для постройки нужно больше монет";
        strTextLocal[1,6] = "В казне не хватает слитков";
        strTextLocal[1,7] = "Вы действительно хотите покинуть бой?";
        strTextLocal[1,8] = "Начать сражение заново?"; 
        strTextLocal[1,9] = "Сферу силы еще предстоит отыскать!"; 
        strTextLocal[1,10] = "Вашна казна полна";
        strTextLocal[1,11] = "Ваш запас золота максимален";
        strTextLocal[1,12] = "Хотите оставить отзыв об игре?";
        strTextLocal[1,13] = "Сперва восстановите здание \"Гильдия купцов\"";
        strTextLocal[1,14] = "Сперва восстановите здание \"Молния\"";
        strTextLocal[1,15] = "Сперва восстановите здание \"Артиллерия\"";
        strTextLocal[1,16] = "Сперва восстановите здание \"Лаборатория Времени\"";
        strTextLocal[1,17] = "Сперва отразите основную атаку";
        strTextLocal[1,18] = "Молния";
        strTextLocal[1,19] = "Артиллерия";
        strTextLocal[1,20] = "Вы действительно хотите выйти из игры?";


        // Section 2 puts each level title at an even slot and its story line at the next odd slot.
        // The title in slot 16 contains a line break, unlike the other titles.
        strTextLocal[2,0] = "Уровень I. Начало пути";
        strTextLocal[2,1] = "Затерянный фолиант найден! Сила, столько веков сдерживающая зло, снова в руках людей.";
        strTextLocal[2,2] = "Уровень II. Неурожайный год";
        strTextLocal[2,3] = "Баллисты, охранявшие Королевские склады, оказались не в силах остановить орды механических монстров.";
        strTextLocal[2,4] = "Уровень III. Купеческий путь";
        strTextLocal[2,5] = "Близость к морю cделала этот перекрёсток частью основного торгового пути империи.";
        strTextLocal[2,6] = "Уровень IV. Место силы";
        strTextLocal[2,7] = "Многие годы каменный алтарь скрывал Сферу силы от врага. ";
        strTextLocal[2,8] = "Уровень V. Великий Туго";
        strTextLocal[2,9] = "По дороге к обелиску молчания мы увидели Великого Туго. Он даже больше, чем вы можете себе представить!";
        strTextLocal[2,10] = "Уровень VI. Живые камни";
        strTextLocal[2,11] = "Глубоко внизу, в тёмных углах заброшенной рудной штольни, пробудились каменные стражи.";
        strTextLocal[2,12] = "Уровень VII. Ветер равнин";
        strTextLocal[2,13] = "Эти равнины обманчиво безлюдны, но даже небеса таят опасность. Добраться до горного аванпоста будет непросто.";
        strTextLocal[2,14] = "Уровень VIII. Пограничный форт";
        strTextLocal[2,15] = "Последнее имперское строение на пути в тёмные земли. Его стены надежно хранят вторую сферу силы.";
        strTextLocal[2,16] = "Уровень IX.\nДорога в тёмные земли";
        strTextLocal[2,17] = "Долгие годы люди не осмеливались выходить на эту дорогу. Мы станем теми, кто нарушит молчание этих земель!";
        strTextLocal[2,18] = "Уровень X. Ущелье";
        strTextLocal[2,19] = "Путь к Цитадели холода пролегает через горное ущелье, населенное ужасными монстрами.";
        strTextLocal[2,20] = "Уровень XI. Чёрное плато";
        strTextLocal[2,21] = "Передовые отряды врага собирались на этом плато, чтобы дать отпор Империи.";
        strTextLocal[2,22] = "Уровень XII. Последняя битва";
        strTextLocal[2,23] = "Злу некуда отступать. Это решающая битва.";


        // Section 3 holds the buildings. Each of the first eight, in slots 0 to 23, has a third
        // entry describing its effect or special attack.
        strTextLocal[3,0] = "Завод";
        strTextLocal[3,1] = "Когда-то ворота этого здания выпускали на свет самые хитроумные и мощные механические башни. В первую очередь это здание необходимо тем, кто решил идти по пути механики.";
        strTextLocal[3,2] = "Все механические чертежи доступны к изучению! Размер казны увеличен на 500 слитков.";
        strTextLocal[3,3] = "Школа магии";
        strTextLocal[3,4] = "Вся мудрость империи была сосредоточена в этих стенах. Здесь создавались самые сильные магические башни. В первую очередь это здание необходимо тем, кто решил идти по пути магии.";
        strTextLocal[3,5] = "Все магические чертежи доступны к изучению! Размер казны увеличен на 500 слитков.";
        strTextLocal[3,6] = "Артиллерия";
        strTextLocal[3,7] = "Порой один выстрел из этих массивных орудий решал исход всего сражения. Это здание — памятник силе имперских инженеров! Восстановить его — дело чести!";
        strTextLocal[3,8] = "Спец. атака: артиллерийский залп разрывным снарядом наносит урон по площади. Идеальное оружие для уничтожения больших групп слабых врагов.";
        strTextLocal[3,9] = "Молния";
        strTextLocal[3,10] = "Только лучшие маги империи имели доступ к этому небесному оружию. Летописи гласят, что в лучшие годы силы молнии хватало на то, чтобы убить тролля с первого попадания! Жаль, что сейчас оно разрушено.";
        strTextLocal[3,11] = "Спец. атака: удар молнии наносит большой точечный урон и оглушает противника. ";
        strTextLocal[3,12] = "Гильдия сапёров";
        strTextLocal[3,13] = "Мой дядя знал толк в хороших минах. Эти знания очень бы пригодились нам для защиты кристаллов силы. Может, под обломками мастерской остались образцы?";
        strTextLocal[3,14] = "Спец. способность: перед кристаллом силы разворачивается минное поле. Мина взрывается при приближении противника и наносит ему урон.";
        strTextLocal[3,15] = "Гильдия диверсантов";
        strTextLocal[3,16] = "Здесь всегда говорили, что на войне все средства хороши. Ослабить силы врага до начала битвы — вот задача диверсантов.";
        strTextLocal[3,17] = "Запас здоровья и скорость всех врагов снижены.";
        strTextLocal[3,18] = "Гильдия купцов";
        strTextLocal[3,19] = "Имперские купцы знали, как получить хорошую цену на элементы, а их караваны доставляли золото для армии прямо на поле боя.";
        strTextLocal[3,20] = "Спец. способность: использование в бою добавляет 100 золотых монет. С улучшением растёт награда за победу в боях. Уменьшается стоимость строительства башен.";
        strTextLocal[3,21] = "Мастерская времени";
        strTextLocal[3,22] = "Здесь умели управлять временем  — ускорять его и даже обращать вспять! Просто не верится, что Империя когда-то обладала этим знанием."; 
        strTextLocal[3,23] = "Позволяет ускорять время в бою, даёт возможность отмотать три волны назад при поражении. Улучшение уменьшает время восстановления спец. атак.";
        // From here on the entries come in pairs, so the triple arithmetic used for slots 0 to 23
        // no longer applies. Slot 24 is a name and 25 its text, with the effect written into that
        // text.
        strTextLocal[3,24] = "Королевские Склады";
        strTextLocal[3,25] = "Теперь королевские склады надежно защищены от гоблинских набегов, и мы можем использовать сохранившиеся в них материалы. \nСтоимость башен в бою снизилась на 25 монет.";
        strTextLocal[3,26] = "Древний клад";
        strTextLocal[3,27] = "Покидая это место, люди спрятали здесь несколько кристаллов силы. Этот клад придётся нам очень кстати! \nДобавлено три кристалла силы.";
        strTextLocal[3,28] = "Обелиск молчания";
        strTextLocal[3,29] = "Вечное молчание сковало эту местность — даже в сотне метров от обелиска невозможно сказать ни слова. Используя его силу, королевские чародеи научились создавать в бою две башни тишины без затрат.";
        strTextLocal[3,30] = "Горный аванпост";
        strTextLocal[3,31] = "Могучий аванпост, некогда охранявший империю от налётов черных драконов. Формула пороха, которая была разработана в его мастерских, расширит радиус действия ракетниц на 25%..";
        strTextLocal[3,32] = "Цитадель холода";
        strTextLocal[3,33] = "Высоко в горах мы нашли башню. Обитавший там маг много лет прятался от сил тьмы за пеленой снежной вьюги, ранившей подходивших слишком близко врагов. \nУрон от вьюги  теперь увеличен."; 
        strTextLocal[3,34] = "Сокровища Скелетов";
        strTextLocal[3,35] = "Бежав с поля боя, армия мертвых бросила сундук с кристаллами силы.\nДобавлено три кристалла силы.";


        strTextLocal[4,0] = "Баллиста I"; 
        strTextLocal[4,1] = "Скорострельная башня. Бесполезна против бронированных монстров";
        strTextLocal[4,2] = "Баллиста II"; 
        strTextLocal[4,3] = "Скорострельная башня. Бесполезна против бронированных монстров";
        strTextLocal[4,4] = "Баллиста III"; 
        strTextLocal[4,5] = "Скорострельная башня. Бесполезна против бронированных монстров";
        strTextLocal[4,6] = "Пушка I"; 
        strTextLocal[4,7] = "Наносит урон группе врагов, поражает только наземные цели. Не пробивает броню";
        strTextLocal[4,8] = "Пушка II"; 
        strTextLocal[4,9] = "Наносит урон группе врагов, поражает только наземные цели. Не пробивает броню";
        strTextLocal[4,10] = "Пушка III"; 
        strTextLocal[4,11] = "Наносит урон группе врагов, поражает только наземные цели. Слабо пробивает броню";
        strTextLocal[4,12] = "Генератор I"; 
        strTextLocal[4,13] = "Увеличивает урон механических башен на 30%";
        strTextLocal[4,14] = "Генератор II"; 
        strTextLocal[4,15] = "Увеличивает урон механических башен на 30%, скорострельность на 10%";
        strTextLocal[4,16] = "Генератор III"; 
        strTextLocal[4,17] = "Увеличивает урон механических башен на 30%, скорострельность на 20%";
        strTextLocal[4,18] = "Пулемёт I"; 
        strTextLocal[4,19] = "Универсальная скорострельная башня. Не пробивает броню";
        strTextLocal[4,20] = "Пулемёт II"; 
        strTextLocal[4,21] = "Универсальная скорострельная башня. Не пробивает броню";
        strTextLocal[4,22] = "Тяж.баллиста I"; 
        strTextLocal[4,23] = "Наносит большой урон, поражает только наземные цели. Хорошо пробивает броню";
        strTextLocal[4,24] = "Тяж.баллиста II"; 
        strTextLocal[4,25] = "Наносит большой урон, поражает только наземные цели. Хорошо пробивает броню";
        strTextLocal[4,26] = "Ракетница I"; 
        strTextLocal[4,27] = "Наносит большой урон, поражает только воздушные цели. Хорошо пробивает броню";
        strTextLocal[4,28] = "Ракетница II"; 
        strTextLocal[4,29] = "Наносит большой урон, поражает только воздушные цели. Хорошо пробивает броню";
        strTextLocal[4,30] = "Мортира I"; 
        strTextLocal[4,31] = "Наносит урон группе врагов, поражает только наземные цели. Пробивает броню";
        strTextLocal[4,32] = "Мортира II"; 
        strTextLocal[4,33] = "Наносит урон группе врагов, поражает только наземные цели. Пробивает броню";
        strTextLocal[4,34] = "Электрошок I"; 
        strTextLocal[4,35] = "Создаёт вокруг ближайших механических башен статическое поле, наносящее периодический урон";
        strTextLocal[4,36] = "Электрошок II"; 
        strTextLocal[4,37] = "Создаёт вокруг ближайших механических башен статическое поле, наносящее периодический урон";
        strTextLocal[4,38] = "Оглушение I"; 
        strTextLocal[4,39] = "Создаёт вокруг ближайших механических башен звуковое поле, периодически замедляющее врагов";
        strTextLocal[4,40] = "Оглушение II"; 
        strTextLocal[4,41] = "Создаёт вокруг ближайших механических башен звуковое поле, периодически замедляющее врагов";
        strTextLocal[4,42] = "Молния I"; 
        strTextLocal[4,43] = "Наносит магический урон. Низкая скорострельность";
        strTextLocal[4,44] = "Молния II"; 
        strTextLocal[4,45] = "Наносит магический урон. Низкая скорострельность";
        strTextLocal[4,46] = "Молния III"; 
        strTextLocal[4,47] = "Наносит магический урон. Низкая скорострельность";
        strTextLocal[4,48] = "Замедление I"; 
        strTextLocal[4,49] = "Замедляет врагов";
        strTextLocal[4,50] = "Замедление II"; 
        strTextLocal[4,51] = "Замедляет врагов";
        strTextLocal[4,52] = "Замедление III"; 
        strTextLocal[4,53] = "Замедляет врагов";
        strTextLocal[4,54] = "Тишина I"; 
        strTextLocal[4,55] = "Запрещает вражеские заклинания в зоне своего действия";
        strTextLocal[4,56] = "Тишина II"; 
        strTextLocal[4,57] = "Запрещает вражеские заклинания в зоне своего действия";
        strTextLocal[4,58] = "Тишина III"; 
        strTextLocal[4,59] = "Запрещает вражеские заклинания в зоне своего действия";
        strTextLocal[4,60] = "Дезинтеграция I"; 
        strTextLocal[4,61] = "Наносит высокий магический урон, может дезинтегрировать врага";
        strTextLocal[4,62] = "Дезинтеграция II"; 
        strTextLocal[4,63] = "Наносит высокий магический урон, может дезинтегрировать врага";
        strTextLocal[4,64] = "Огонь I"; 
        strTextLocal[4,65] = "Наносит магический урон. Средняя скорострельность";
        strTextLocal[4,66] = "Огонь II"; 
        strTextLocal[4,67] = "Наносит магический урон. Средняя скорострельность";
        strTextLocal[4,68] = "Свет I"; 
        strTextLocal[4,69] = "Может обратить врага в бегство";
        strTextLocal[4,70] = "Свет II"; 
        strTextLocal[4,71] = "Может обратить врага в бегство";
        strTextLocal[4,72] = "Вьюга I"; 
        strTextLocal[4,73] = "Замедляет врагов, попавших в радиус действия башни";
        strTextLocal[4,74] = "Вьюга II"; 
        strTextLocal[4,75] = "Наносит урон. Замедляет врагов, попавших в радиус действия башни";
        strTextLocal[4,76] = "Рассеивание I"; 
        strTextLocal[4,77] = "Рассеивает магический щит";
        strTextLocal[4,78] = "Рассеивание II"; 
        strTextLocal[4,79] = "Рассеивает магический щит";
        strTextLocal[4,80] = "Немота I"; 
        strTextLocal[4,81] = "Лишает врага возможности колдовать на 30 секунд";
        strTextLocal[4,82] = "Немота II"; 
        strTextLocal[4,83] = "Навсегда лишает врага способности колдовать";


        // Section 5 holds the enemies in triples of name, story and traits. For example, the third
        // enemy has its name at slot 6, its story at 7 and its traits at 8.
        strTextLocal[5,0] = "Летучая Мышь"; 
        strTextLocal[5,1] = "Под воздействием чёрной магии летучие мыши выросли до внушительных размеров. Собираясь в стаи, они нападают на запоздалых путников. Баллиста — грозное оружие против этих врагов.";  
        strTextLocal[5,2] = "Летающий, Быстрый."; 
        strTextLocal[5,3] = "Механический Жук"; 
        strTextLocal[5,4] = "Паровой шагающий робот. Создан для того, чтобы разорять посевы. Бронирован, нечувствителен к стрелам охранных башен — но погибает под разрядами башен-молний. ";  
        strTextLocal[5,5] = "Бронированный, Бесстрашный.";  
        strTextLocal[5,6] = "Гоблин"; 
        strTextLocal[5,7] = "Недостаток физической силы гоблины компенсируют хитростью и проворством. Нападают большими группами, но пасуют перед пушками Империи.";  
        // This empty traits slot is written explicitly, though the clearing loop would already
        // have left the same value.
        strTextLocal[5,8] = "";   
        strTextLocal[5,9] = "Орк"; 
        strTextLocal[5,10] = "Физически развитые, хорошо вооруженные орки составляют основу атакующей мощи зеленокожих. Для того, чтобы сдержать их натиск, вам понадобится больше атакующих башен.";   
        strTextLocal[5,11] = "";   
        strTextLocal[5,12] = "Орк Берсерк"; 
        strTextLocal[5,13] = "Огромная физическая мощь и бесстрашие делает берсерков серьёзными противниками. Башням первого уровня такой враг не по зубам.";      
        strTextLocal[5,14] = ""; 
        strTextLocal[5,15] = "Волк"; 
        strTextLocal[5,16] = "Стремительные, злые волки вышли из лесов, чтобы воевать бок о бок с зеленокожими. Замедленные магией, не представляют большой опасности."; 
        strTextLocal[5,17] = "Быстрый";  
        strTextLocal[5,18] = "Злая Крыса"; 
        strTextLocal[5,19] = "Быстрая, вечно голодная крыса, сгусток ярости и стремительности. Нападение стаи крыс проще всего отбить пушками или баллистами. ";  
        strTextLocal[5,20] = "Быстрый";  
        strTextLocal[5,21] = "Гоблин Шаман"; 
        strTextLocal[5,22] = "Гоблин, изучивший азы магии. Способен призывать на поле боя злых крыс; на этом его магические таланты исчерпываются. Если промедлить с его убийством, может доставить немало проблем.";  
        strTextLocal[5,23] = "Призывающий";  
        strTextLocal[5,24] = "Тролль"; 
        strTextLocal[5,25] = "Огромный, поросший грибами тролль — сильнейший из представителей зеленокожих. Получив повреждения, впадает в боевую ярость и полностью излечивается. Без башен третьего уровня его не одолеть.";  
        strTextLocal[5,26] = "Регенерация";   
        strTextLocal[5,27] = "Ящер"; 
        strTextLocal[5,28] = "Новобранец армии человекоподобных ящеров, вооружен копьем. Слаб, может быть убит и башнями первого уровня — конечно, если их будет построено достаточно много."; 
        strTextLocal[5,29] = "";  
        strTextLocal[5,30] = "Ящер Воин"; 
        strTextLocal[5,31] = "Знатный и опытный воин, прошедший множество битв. Под башнями третьего уровня полегло немало таких ящеров."; 
        strTextLocal[5,32] = ""; 
        strTextLocal[5,33] = "Колдовская летучая мышь"; 
        strTextLocal[5,34] = "Магически созданная летучая мышь, появляется на поле боя в огромном количестве. Со стаями этих тварей хорошо справляются пулеметы Империи."; 
        strTextLocal[5,35] = "Летающий, Быстрый";  
        strTextLocal[5,36] = "Чернокнижник"; 
        strTextLocal[5,37] = "Мудрейший из ящеров, способный призывать стаи летучих мышей. Под действием башен тишины теряет эту способность и перестает представлять серьезную опасность."; 
        strTextLocal[5,38] = "Призывающий"; 
        strTextLocal[5,39] = "Ворг"; 
        strTextLocal[5,40] = "Ворг — один из самых страшных и хитрых зверей в этих степях. Опасен своей скоростью. Замедли его, прежде чем убить!";
        strTextLocal[5,41] = "Быстрый";   
        strTextLocal[5,42] = "Каменный Паук"; 
        strTextLocal[5,43] = "Небольшое существо, созданное злой волей из обломков камня. Башни первого-второго уровня справляются с ним без особых проблем."; 
        strTextLocal[5,44] = "";   
        strTextLocal[5,45] = "Голем"; 
        strTextLocal[5,46] = "Огромное неразвитое существо, созданное из необработанного камня. Неповоротливый, но крепкий враг.";
        strTextLocal[5,47] = "";  
        strTextLocal[5,48] = "Рудный Голем"; 
        strTextLocal[5,49] = "Созданное из наспех обтесанных рудных глыб, это создание почти не реагирует на физические повреждения. При отсутствии магических башен справиться с ним способна разве что тяжелая баллиста.";
        strTextLocal[5,50] = "Бронированный";    
        strTextLocal[5,51] = "Кристаллический Голем"; 
        strTextLocal[5,52] = "Кристаллы, из которых состоит этот голем, отражают часть магического воздействия. Если рассеять магический щит, то победить этого голема станет намного проще.";
        strTextLocal[5,53] = "Магический щит";  
        strTextLocal[5,54] = "Малый Птеродактиль"; 
        strTextLocal[5,55] = "Этот летающий ящер невелик, но опасен. Баллисты третьего уровня к бою!";
        strTextLocal[5,56] = "Летающий, Быстрый";    
        strTextLocal[5,57] = "Большой Птеродактиль"; 
        strTextLocal[5,58] = "Быстрый и выносливый летающий ящер. Отбить нападение птеродактилей помогут башни огня или ракетницы. ";
        strTextLocal[5,59] = "Летающий, Быстрый";  
        strTextLocal[5,60] = "Воздушный Корабль"; 
        strTextLocal[5,61] = "Шедевр гоблинской инженерии — летающий бомбоносный корабль. Пластины брони, которыми он обшит, делают его неуязвимым для всех типов механических башен — кроме, пожалуй, ракетниц.";
        strTextLocal[5,62] = "Летающий, Бронированный, Бесстрашный";  
        strTextLocal[5,63] = "Летучая мышь Черная"; 
        strTextLocal[5,64] = "Эти ужасные создания черными гроздьями висят в дуплах злых деревьев. Лучшее средство борьбы с ними — скорострельные башни, например, огненная или пулемет.";
        strTextLocal[5,65] = "Летающий, Быстрый";  
        strTextLocal[5,66] = "Демонический Волк"; 
        strTextLocal[5,67] = "Чудовище, вырвавшееся из недр огненной бездны. Пожалуй, его не одолеть без замедления и башен высокого уровня.";
        strTextLocal[5,68] = "Быстрый"; 
        strTextLocal[5,69] = "Имп"; 
        strTextLocal[5,70] = "Крылатый демон, порождение преисподней, враг всего живого. Вряд ли удасться сдержать атаку этих чудовищ без башен четвертого уровня.";
        strTextLocal[5,71] = "Летающий, быстрый"; 
        strTextLocal[5,72] = "Скелет"; 
        strTextLocal[5,73] = "Кости неупокоенного солдата, поднятого из земли силой черной магии и рвущегося в битву. Башнями второго уровня имперские гарнизоны разбивали целые армии таких скелетов."; 
        strTextLocal[5,74] = "";  
        strTextLocal[5,75] = "Скелет Воин."; 
        strTextLocal[5,76] = "Прославленный боец, давно павший в битве и вновь поднявшийся по злой черной воле. С виду хрупок, но эта хрупкость обманчива. Башни четвертого уровня мелют этих скелетов в костяную муку.";
        strTextLocal[5,77] = "";   
        strTextLocal[5,78] = "Механический Голем"; 
        strTextLocal[5,79] = "Механика и злое колдовство оживили эти чудовищные доспехи. Только высшая магия и болты тяжелой баллисты способны пробить их.";
        strTextLocal[5,80] = "Бронированный, Бесстрашный";
        strTextLocal[5,81] = "Тёмный Маг"; 
        strTextLocal[5,82] = "Адепт зла, утративший телесную оболочку. Накладывает магический щит на окружающих его монстров — но теряет эту способность под стенами башен тишины."; 
        strTextLocal[5,83] = "Наложение магического щита";   
        strTextLocal[5,84] = "Злое Древо"; 
        strTextLocal[5,85] = "Выросшее на тяжелой почве черных болот, это древо способно атаковать стаями летучих мышей. Военный устав Империи предписывает использовать пулеметы и башни огня для уничтожения этих тварей.";
        strTextLocal[5,86] = "Призывающий"; 
        strTextLocal[5,87] = "Костяной страж"; 
        strTextLocal[5,88] = "Легендарное древнее чудище, охраняющее проход в логово зла. Стратегия победы над ним неизвестна - никто и никогда не побеждал костяного стража. ";  
        strTextLocal[5,89] = "Сверх сильный";


        // Section 6 holds five short titles about gold and the treasury.
        strTextLocal[6,0] = "Полная казна"; 
        strTextLocal[6,1] = "Горсть золота"; 
        strTextLocal[6,2] = "Гора золота"; 
        strTextLocal[6,3] = "Наследие"; 
        strTextLocal[6,4] = "Бесконечное золото";


        // Section 7 sets eleven slots to the empty string, the same value the clearing loop
        // already left, so reading any of them gives empty text.
        strTextLocal[7,0] = ""; 
        strTextLocal[7,1] = ""; 
        strTextLocal[7,2] = ""; 
        strTextLocal[7,3] = ""; 
        strTextLocal[7,4] = ""; 
        strTextLocal[7,5] = ""; 
        strTextLocal[7,6] = ""; 
        strTextLocal[7,7] = "";
        strTextLocal[7,8] = ""; 
        strTextLocal[7,9] = "";
        strTextLocal[7,10] = "";


        // Section 8 holds interface labels, mode descriptions, income rates, prices and button
        // captions.
        strTextLocal[8,0] = "Победи всех монстров сохранив тысячу золотых монет, без поддержки из столицы. Это увеличит размер казны на 100 слитков.";
        strTextLocal[8,1] = "Не пропусти ни одного врага к кристаллу.";
        strTextLocal[8,2] = "+30/час";
        strTextLocal[8,3] = "+60/час";
        strTextLocal[8,4] = "+90/час";
        strTextLocal[8,5] = "В бой !";
        strTextLocal[8,6] = "Уровень";
        // These two start with a line break, so when placed after other text they begin on a new
        // line.
        strTextLocal[8,7] = "\n( Золотая лихорадка )";
        strTextLocal[8,8] = "\n( Кристальная защита )";
        strTextLocal[8,9] = "Коснись экрана,\nчтобы продолжить.";
        strTextLocal[8,10] = "ЗАГРУЗКА...";

        // Titles for the library screen and its enemy and tower tabs.
        strTextLocal[8,11] = "Либрариум";
        strTextLocal[8,12] = "Враги";
        strTextLocal[8,13] = "Башни";
        strTextLocal[8,14] = "Описание врагов";
        strTextLocal[8,15] = "Изучение башен";

        // Price labels held as fixed text. Nothing here computes them from an amount.
        strTextLocal[8,16] = "33 pyб."; 
        strTextLocal[8,17] = "99 pyб."; 
        strTextLocal[8,18] = "329 pyб."; 
        strTextLocal[8,19] = "1690 pyб."; 
        strTextLocal[8,20] = "/час";

        // Captions and stat labels for the build and upgrade panels. Slot 24 ends with a space,
        // unlike slot 6, so any text joined after it is separated by that space.
        strTextLocal[8,21] = "Улучшить";      
        strTextLocal[8,22] = "Разобрать";      
        strTextLocal[8,23] = "Построить";            
        strTextLocal[8,24] = "Уровень ";      
        strTextLocal[8,25] = "Радиус:";     
        strTextLocal[8,26] = "Урон:";   
        strTextLocal[8,27] = "Оглушение:";      
        // Same text as slot 26. The two slots are separate entries, so either can be changed
        // without affecting the other.
        strTextLocal[8,28] = "Урон:";      
        strTextLocal[8,29] = "Больше зарядов:";      
        strTextLocal[8,30] = "Урон Мин:"; 
        strTextLocal[8,31] = "Множитель дохода:"; 
        strTextLocal[8,32] = "Отдел оптовых закупок:";      
        strTextLocal[8,33] = "Отравленные источники:";      
        strTextLocal[8,34] = "Гвозди в ботинках:";      
        strTextLocal[8,35] = "Перезарядка молнии:";      
        strTextLocal[8,36] = "Перезарядка артиллерии:";     
        strTextLocal[8,37] = "Изучить";      
        // Last slot written in section 8, although GetMaxIndex reports up to slot 38.
        strTextLocal[8,38] = "Заряд:";      
    }
}
