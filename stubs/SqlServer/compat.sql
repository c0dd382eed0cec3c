-- T-SQL compatibility objects (schema public) that the SQL Server stand-in's translated statements use.
CREATE OR REPLACE FUNCTION public.getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT localtimestamp(3) $$;

CREATE OR REPLACE FUNCTION public.len(text) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim($1)) $$;
-- string functions take a number as its text, as SQL Server converts it (decimal 12.00 -> '12.00')
CREATE OR REPLACE FUNCTION public.len(numeric) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT length($1::text) $$;
CREATE OR REPLACE FUNCTION public.rtrim(numeric) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT $1::text $$;
CREATE OR REPLACE FUNCTION public.substring(numeric, int, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT substring($1::text, $2, $3) $$;

-- canonical name of a DATEDIFF/DATEPART/DATEADD date part (d, dd, wk, mm, yy, hh ...)
CREATE OR REPLACE FUNCTION public.tsql_part(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
SELECT CASE lower($1)
  WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year' WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter'
  WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month' WHEN 'dy' THEN 'dayofyear' WHEN 'y' THEN 'dayofyear'
  WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day' WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week'
  WHEN 'dw' THEN 'weekday' WHEN 'w' THEN 'weekday' WHEN 'hh' THEN 'hour' WHEN 'mi' THEN 'minute'
  WHEN 'n' THEN 'minute' WHEN 'ss' THEN 'second' WHEN 's' THEN 'second' WHEN 'ms' THEN 'millisecond'
  ELSE lower($1) END $$;

-- DATEDIFF counts the boundaries crossed; weeks start on Sunday (1899-12-31 was a Sunday)
CREATE OR REPLACE FUNCTION public.datediff(text, timestamp, timestamp) RETURNS int LANGUAGE sql IMMUTABLE STRICT AS $$
SELECT (CASE public.tsql_part($1)
  WHEN 'year' THEN extract(year FROM $3) - extract(year FROM $2)
  WHEN 'quarter' THEN extract(year FROM $3) * 4 + extract(quarter FROM $3) - extract(year FROM $2) * 4 - extract(quarter FROM $2)
  WHEN 'month' THEN extract(year FROM $3) * 12 + extract(month FROM $3) - extract(year FROM $2) * 12 - extract(month FROM $2)
  WHEN 'week' THEN floor(($3::date - date '1899-12-31') / 7.0) - floor(($2::date - date '1899-12-31') / 7.0)
  WHEN 'hour' THEN (extract(epoch FROM date_trunc('hour', $3)) - extract(epoch FROM date_trunc('hour', $2))) / 3600
  WHEN 'minute' THEN (extract(epoch FROM date_trunc('minute', $3)) - extract(epoch FROM date_trunc('minute', $2))) / 60
  WHEN 'second' THEN extract(epoch FROM date_trunc('second', $3)) - extract(epoch FROM date_trunc('second', $2))
  WHEN 'millisecond' THEN (extract(epoch FROM $3) - extract(epoch FROM $2)) * 1000
  ELSE $3::date - $2::date END)::int $$;

-- DATEPART with SQL Server's defaults (DATEFIRST 7: week 1 holds January 1st, weeks start on Sunday)
CREATE OR REPLACE FUNCTION public.datepart(text, timestamp) RETURNS int LANGUAGE sql IMMUTABLE STRICT AS $$
SELECT (CASE public.tsql_part($1)
  WHEN 'week' THEN floor((extract(doy FROM $2) - 1 + extract(dow FROM date_trunc('year', $2))) / 7) + 1
  WHEN 'weekday' THEN extract(dow FROM $2) + 1
  WHEN 'dayofyear' THEN extract(doy FROM $2)
  WHEN 'millisecond' THEN floor(extract(milliseconds FROM $2)) - 1000 * floor(extract(second FROM $2))
  ELSE floor(date_part(public.tsql_part($1), $2)) END)::int $$;

CREATE OR REPLACE FUNCTION public.dateadd(text, numeric, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$
SELECT CASE public.tsql_part($1)
  WHEN 'year' THEN $3 + trunc($2) * interval '1 year' WHEN 'quarter' THEN $3 + trunc($2) * interval '3 month'
  WHEN 'month' THEN $3 + trunc($2) * interval '1 month' WHEN 'week' THEN $3 + trunc($2) * interval '7 day'
  WHEN 'hour' THEN $3 + trunc($2) * interval '1 hour' WHEN 'minute' THEN $3 + trunc($2) * interval '1 minute'
  WHEN 'second' THEN $3 + trunc($2) * interval '1 second' WHEN 'millisecond' THEN $3 + trunc($2) * interval '1 millisecond'
  ELSE $3 + trunc($2) * interval '1 day' END $$;

-- CONVERT(char/varchar(n), x, style): dates by style, other values as text
CREATE OR REPLACE FUNCTION public.tsql_convert(timestamp, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$
SELECT CASE $2
  WHEN 1 THEN to_char($1, 'MM/DD/YY') WHEN 101 THEN to_char($1, 'MM/DD/YYYY')
  WHEN 2 THEN to_char($1, 'YY.MM.DD') WHEN 102 THEN to_char($1, 'YYYY.MM.DD')
  WHEN 3 THEN to_char($1, 'DD/MM/YY') WHEN 103 THEN to_char($1, 'DD/MM/YYYY')
  WHEN 4 THEN to_char($1, 'DD.MM.YY') WHEN 104 THEN to_char($1, 'DD.MM.YYYY')
  WHEN 5 THEN to_char($1, 'DD-MM-YY') WHEN 105 THEN to_char($1, 'DD-MM-YYYY')
  WHEN 6 THEN to_char($1, 'DD Mon YY') WHEN 106 THEN to_char($1, 'DD Mon YYYY')
  WHEN 7 THEN to_char($1, 'Mon DD, YY') WHEN 107 THEN to_char($1, 'Mon DD, YYYY')
  WHEN 8 THEN to_char($1, 'HH24:MI:SS') WHEN 108 THEN to_char($1, 'HH24:MI:SS')
  WHEN 10 THEN to_char($1, 'MM-DD-YY') WHEN 110 THEN to_char($1, 'MM-DD-YYYY')
  WHEN 11 THEN to_char($1, 'YY/MM/DD') WHEN 111 THEN to_char($1, 'YYYY/MM/DD')
  WHEN 12 THEN to_char($1, 'YYMMDD') WHEN 112 THEN to_char($1, 'YYYYMMDD')
  WHEN 20 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS') WHEN 120 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS')
  WHEN 21 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS.MS') WHEN 121 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS.MS')
  WHEN 23 THEN to_char($1, 'YYYY-MM-DD') WHEN 126 THEN to_char($1, 'YYYY-MM-DD"T"HH24:MI:SS.MS')
  ELSE to_char($1, 'Mon ') || lpad(extract(day FROM $1)::text, 2) || to_char($1, ' YYYY ')
       || lpad(ltrim(to_char($1, 'HH12'), '0'), 2) || to_char($1, ':MIAM') END $$;
CREATE OR REPLACE FUNCTION public.tsql_convert(text, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;
CREATE OR REPLACE FUNCTION public.tsql_convert(numeric, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT $1::text $$;
CREATE OR REPLACE FUNCTION public.tsql_convert(double precision, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT $1::text $$;

-- CONVERT(datetime, text, style)
CREATE OR REPLACE FUNCTION public.tsql_todate(text, int) RETURNS timestamp LANGUAGE sql STABLE AS $$
SELECT CASE WHEN $2 IN (3, 103, 4, 104, 5, 105) THEN to_timestamp(translate($1, '.-', '//'), 'DD/MM/YYYY HH24:MI:SS')::timestamp
  WHEN $2 IN (12, 112) THEN to_timestamp($1, 'YYYYMMDD')::timestamp ELSE $1::timestamp END $$;
CREATE OR REPLACE FUNCTION public.tsql_todate(timestamp, int) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;

-- datetime +/- number of days; '+' joins strings; strings meet numbers as numbers (implicit conversion)
CREATE OR REPLACE FUNCTION public.tsql_addays(timestamp, numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT $1 + $2 * interval '1 day' $$;
CREATE OR REPLACE FUNCTION public.tsql_subdays(timestamp, numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT $1 - $2 * interval '1 day' $$;
CREATE OR REPLACE FUNCTION public.tsql_tn_minus(text, numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$ SELECT $1::numeric - $2 $$;
CREATE OR REPLACE FUNCTION public.tsql_nt_minus(numeric, text) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$ SELECT $1 - $2::numeric $$;
CREATE OR REPLACE FUNCTION public.tsql_tn_cmp(text, numeric) RETURNS int LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT CASE WHEN $1::numeric < $2 THEN -1 WHEN $1::numeric > $2 THEN 1 ELSE 0 END $$;
CREATE OR REPLACE FUNCTION public.tsql_tn_eq(text, numeric) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($1, $2) = 0 $$;
CREATE OR REPLACE FUNCTION public.tsql_tn_ne(text, numeric) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($1, $2) <> 0 $$;
CREATE OR REPLACE FUNCTION public.tsql_tn_lt(text, numeric) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($1, $2) < 0 $$;
CREATE OR REPLACE FUNCTION public.tsql_tn_gt(text, numeric) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($1, $2) > 0 $$;
CREATE OR REPLACE FUNCTION public.tsql_tn_le(text, numeric) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($1, $2) <= 0 $$;
CREATE OR REPLACE FUNCTION public.tsql_tn_ge(text, numeric) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($1, $2) >= 0 $$;
CREATE OR REPLACE FUNCTION public.tsql_nt_eq(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($2, $1) = 0 $$;
CREATE OR REPLACE FUNCTION public.tsql_nt_ne(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($2, $1) <> 0 $$;
CREATE OR REPLACE FUNCTION public.tsql_nt_lt(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($2, $1) > 0 $$;
CREATE OR REPLACE FUNCTION public.tsql_nt_gt(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($2, $1) < 0 $$;
CREATE OR REPLACE FUNCTION public.tsql_nt_le(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($2, $1) >= 0 $$;
CREATE OR REPLACE FUNCTION public.tsql_nt_ge(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT public.tsql_tn_cmp($2, $1) <= 0 $$;

DO $$
DECLARE o text[];
BEGIN
  FOREACH o SLICE 1 IN ARRAY ARRAY[
    ['+', 'timestamp', 'numeric', 'public.tsql_addays'], ['-', 'timestamp', 'numeric', 'public.tsql_subdays'],
    ['+', 'text', 'text', 'pg_catalog.textcat'],
    ['-', 'text', 'numeric', 'public.tsql_tn_minus'], ['-', 'numeric', 'text', 'public.tsql_nt_minus'],
    ['=', 'text', 'numeric', 'public.tsql_tn_eq'], ['<>', 'text', 'numeric', 'public.tsql_tn_ne'],
    ['<', 'text', 'numeric', 'public.tsql_tn_lt'], ['>', 'text', 'numeric', 'public.tsql_tn_gt'],
    ['<=', 'text', 'numeric', 'public.tsql_tn_le'], ['>=', 'text', 'numeric', 'public.tsql_tn_ge'],
    ['=', 'numeric', 'text', 'public.tsql_nt_eq'], ['<>', 'numeric', 'text', 'public.tsql_nt_ne'],
    ['<', 'numeric', 'text', 'public.tsql_nt_lt'], ['>', 'numeric', 'text', 'public.tsql_nt_gt'],
    ['<=', 'numeric', 'text', 'public.tsql_nt_le'], ['>=', 'numeric', 'text', 'public.tsql_nt_ge']]
  LOOP
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = o[1] AND oprleft = o[2]::regtype AND oprright = o[3]::regtype) THEN
      EXECUTE format('CREATE OPERATOR public.%s (LEFTARG = %s, RIGHTARG = %s, FUNCTION = %s)', o[1], o[2], o[3], o[4]);
    END IF;
  END LOOP;
END $$;

-- char(n) + text keeps the padding, as in SQL Server: CancelaFolioPAM cuts the pedimento from
-- position 7 of ASPPAM's "orderingdealer + '/' + pedimento", orderingdealer being char(5)
CREATE OR REPLACE FUNCTION public.tsql_charcat(character, text) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT concat($1, $2) $$;
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'character'::regtype AND oprright = 'text'::regtype) THEN
    CREATE OPERATOR public.+ (LEFTARG = character, RIGHTARG = text, FUNCTION = public.tsql_charcat);
  END IF;
END $$;
