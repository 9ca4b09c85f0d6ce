-- SQL Server stand-in: what each PostgreSQL database needs to stand for a SQL Server database
-- (the dbo schema, T-SQL procedures, the built-in functions and catalog views that T-SQL callers use).
CREATE SCHEMA IF NOT EXISTS dbo;
CREATE SCHEMA IF NOT EXISTS tsql;
CREATE SCHEMA IF NOT EXISTS sys;

CREATE TABLE IF NOT EXISTS tsql.procs (
    id serial,
    schema_name text NOT NULL,
    name text NOT NULL,
    params text NOT NULL,
    body text NOT NULL,
    create_date timestamp NOT NULL DEFAULT localtimestamp,
    modify_date timestamp NOT NULL DEFAULT localtimestamp,
    PRIMARY KEY (schema_name, name));

-- tinyint is a smallint from 0 to 255 under its own name, so that a result sends it as SQL Server's tinyint (a byte).
DO $$ BEGIN CREATE DOMAIN tsql.tinyint AS smallint CHECK (VALUE BETWEEN 0 AND 255); EXCEPTION WHEN duplicate_object THEN NULL; END $$;
-- bit columns are boolean: T-SQL compares and assigns them with 0 and 1.
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;
CREATE OR REPLACE FUNCTION tsql.bool_eq_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 = ($2 <> 0)';
CREATE OR REPLACE FUNCTION tsql.bool_ne_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 <> ($2 <> 0)';
CREATE OR REPLACE FUNCTION tsql.int_eq_bool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT ($1 <> 0) = $2';
CREATE OR REPLACE FUNCTION tsql.concat_text(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1 || $2';
DO $$ BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'boolean'::regtype AND oprright = 'integer'::regtype) THEN
        CREATE OPERATOR public.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql.bool_eq_int);
        CREATE OPERATOR public.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql.bool_ne_int);
        CREATE OPERATOR public.= (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql.int_eq_bool);
        -- T-SQL joins strings with +.
        CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = tsql.concat_text);
    END IF;
END $$;
-- A string compared with a bigint is converted to a bigint, as SQL Server converts it ('' is 0).
CREATE OR REPLACE FUNCTION tsql.text_eq_bigint(text, bigint) RETURNS boolean LANGUAGE sql IMMUTABLE AS
    $$SELECT CASE WHEN trim($1) = '' THEN 0 ELSE trim($1)::bigint END = $2$$;
DO $$ BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'text'::regtype AND oprright = 'bigint'::regtype) THEN
        CREATE OPERATOR public.= (LEFTARG = text, RIGHTARG = bigint, FUNCTION = tsql.text_eq_bigint);
    END IF;
END $$;

-- Built-in functions.
CREATE OR REPLACE FUNCTION public.isnull(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';
CREATE OR REPLACE FUNCTION public.isnull(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2 <> 0)';
CREATE OR REPLACE FUNCTION public.getdate() RETURNS timestamp LANGUAGE sql VOLATILE AS 'SELECT clock_timestamp()::timestamp(3)';
CREATE OR REPLACE FUNCTION public.sysdatetime() RETURNS timestamp LANGUAGE sql VOLATILE AS 'SELECT clock_timestamp()::timestamp';
CREATE OR REPLACE FUNCTION public.getutcdate() RETURNS timestamp LANGUAGE sql VOLATILE AS $$SELECT (clock_timestamp() AT TIME ZONE 'UTC')::timestamp(3)$$;
CREATE OR REPLACE FUNCTION public.newid() RETURNS uuid LANGUAGE sql VOLATILE AS 'SELECT gen_random_uuid()';
CREATE OR REPLACE FUNCTION public.len(text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$SELECT length(rtrim($1, ' '))$$;
-- T-SQL compares strings without their trailing spaces: the side compared with a string literal or variable goes through unpad.
CREATE OR REPLACE FUNCTION tsql.unpad(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT rtrim($1, ' ')$$;
CREATE OR REPLACE FUNCTION tsql.unpad(anyelement) RETURNS anyelement LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION public.charindex(text, text, integer DEFAULT 1) RETURNS integer LANGUAGE sql IMMUTABLE AS
    $$SELECT CASE WHEN position(lower($1) IN lower(substr($2, greatest($3, 1)))) = 0 THEN 0 ELSE position(lower($1) IN lower(substr($2, greatest($3, 1)))) + greatest($3, 1) - 1 END$$;
CREATE OR REPLACE FUNCTION public.quotename(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT '[' || replace($1, ']', ']]') || ']'$$;
CREATE OR REPLACE FUNCTION public.space(integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT repeat(' ', $1)$$;
CREATE OR REPLACE FUNCTION public.year(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(year FROM $1)::integer';
CREATE OR REPLACE FUNCTION public.month(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(month FROM $1)::integer';
CREATE OR REPLACE FUNCTION public.day(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(day FROM $1)::integer';
CREATE OR REPLACE FUNCTION tsql.datepart_unit(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE lower($1)
        WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year' WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter'
        WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month' WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day' WHEN 'dy' THEN 'doy' WHEN 'y' THEN 'doy'
        WHEN 'dayofyear' THEN 'doy' WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week' WHEN 'dw' THEN 'dow' WHEN 'weekday' THEN 'dow'
        WHEN 'hh' THEN 'hour' WHEN 'mi' THEN 'minute' WHEN 'n' THEN 'minute' WHEN 'ss' THEN 'second' WHEN 's' THEN 'second'
        WHEN 'ms' THEN 'millisecond' ELSE lower($1) END$$;
CREATE OR REPLACE FUNCTION public.dateadd(text, numeric, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE tsql.datepart_unit($1)
        WHEN 'quarter' THEN $3 + make_interval(months => 3 * $2::integer)
        WHEN 'week' THEN $3 + make_interval(weeks => $2::integer)
        WHEN 'doy' THEN $3 + make_interval(days => $2::integer)
        WHEN 'dow' THEN $3 + make_interval(days => $2::integer)
        WHEN 'millisecond' THEN $3 + $2 * interval '1 millisecond'
        ELSE $3 + $2::integer * ('1 ' || tsql.datepart_unit($1))::interval END$$;
CREATE OR REPLACE FUNCTION public.datediff(text, timestamp, timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE tsql.datepart_unit($1)
        WHEN 'year' THEN extract(year FROM $3)::integer - extract(year FROM $2)::integer
        WHEN 'quarter' THEN (extract(year FROM $3)::integer * 4 + extract(quarter FROM $3)::integer) - (extract(year FROM $2)::integer * 4 + extract(quarter FROM $2)::integer)
        WHEN 'month' THEN (extract(year FROM $3)::integer * 12 + extract(month FROM $3)::integer) - (extract(year FROM $2)::integer * 12 + extract(month FROM $2)::integer)
        WHEN 'week' THEN ((date_trunc('day', $3)::date - extract(dow FROM $3)::integer) - (date_trunc('day', $2)::date - extract(dow FROM $2)::integer)) / 7
        WHEN 'hour' THEN floor(extract(epoch FROM date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600)::integer
        WHEN 'minute' THEN floor(extract(epoch FROM date_trunc('minute', $3) - date_trunc('minute', $2)) / 60)::integer
        WHEN 'second' THEN floor(extract(epoch FROM date_trunc('second', $3) - date_trunc('second', $2)))::integer
        WHEN 'millisecond' THEN floor(extract(epoch FROM date_trunc('milliseconds', $3) - date_trunc('milliseconds', $2)) * 1000)::integer
        ELSE $3::date - $2::date END$$;
CREATE OR REPLACE FUNCTION public.datepart(text, timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE tsql.datepart_unit($1) WHEN 'dow' THEN extract(dow FROM $2)::integer + 1
        ELSE date_part(tsql.datepart_unit($1), $2)::integer END$$;
CREATE OR REPLACE FUNCTION public.datename(text, timestamp) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE tsql.datepart_unit($1) WHEN 'month' THEN trim(to_char($2, 'Month')) WHEN 'dow' THEN trim(to_char($2, 'Day'))
        ELSE public.datepart($1, $2)::text END$$;
CREATE OR REPLACE FUNCTION public.db_name() RETURNS text LANGUAGE sql STABLE AS 'SELECT current_database()::text';
CREATE OR REPLACE FUNCTION public.db_id() RETURNS integer LANGUAGE sql STABLE AS 'SELECT oid::integer FROM pg_database WHERE datname = current_database()';
CREATE OR REPLACE FUNCTION public.db_name(integer) RETURNS text LANGUAGE sql STABLE AS 'SELECT datname::text FROM pg_database WHERE oid::integer = $1';
CREATE OR REPLACE FUNCTION public.db_id(text) RETURNS integer LANGUAGE sql STABLE AS 'SELECT oid::integer FROM pg_database WHERE datname = $1';
CREATE OR REPLACE FUNCTION public.schema_name() RETURNS text LANGUAGE sql STABLE AS $$SELECT 'dbo'::text$$;
CREATE OR REPLACE FUNCTION public.schema_name(integer) RETURNS text LANGUAGE sql STABLE AS 'SELECT nspname::text FROM pg_namespace WHERE oid::integer = $1';
CREATE OR REPLACE FUNCTION public.schema_id(text) RETURNS integer LANGUAGE sql STABLE AS 'SELECT oid::integer FROM pg_namespace WHERE nspname = lower($1)';
CREATE OR REPLACE FUNCTION public.suser_sname() RETURNS text LANGUAGE sql STABLE AS 'SELECT session_user::text';
CREATE OR REPLACE FUNCTION public.user_name() RETURNS text LANGUAGE sql STABLE AS 'SELECT current_user::text';
CREATE OR REPLACE FUNCTION public.host_name() RETURNS text LANGUAGE sql STABLE AS $$SELECT current_setting('tsql.host_name', true)$$;
CREATE OR REPLACE FUNCTION public.app_name() RETURNS text LANGUAGE sql STABLE AS $$SELECT current_setting('application_name')$$;
CREATE OR REPLACE FUNCTION public.scope_identity() RETURNS numeric LANGUAGE plpgsql VOLATILE AS $$
BEGIN RETURN lastval(); EXCEPTION WHEN object_not_in_prerequisite_state THEN RETURN NULL; END $$;
CREATE OR REPLACE FUNCTION public.serverproperty(text) RETURNS text LANGUAGE sql STABLE AS $$
    SELECT CASE lower($1)
        WHEN 'productversion' THEN '13.0.4001.0'
        WHEN 'productlevel' THEN 'SP1'
        WHEN 'productmajorversion' THEN '13'
        WHEN 'edition' THEN 'Developer Edition (64-bit)'
        WHEN 'engineedition' THEN '3'
        WHEN 'collation' THEN 'SQL_Latin1_General_CP1_CI_AS'
        WHEN 'servername' THEN 'SQLSTUB'
        WHEN 'machinename' THEN 'SQLSTUB'
        WHEN 'isintegratedsecurityonly' THEN '0'
        WHEN 'isclustered' THEN '0'
        WHEN 'issingleuser' THEN '0'
        WHEN 'processid' THEN pg_backend_pid()::text
        ELSE NULL END$$;
-- OBJECT_ID('schema.name'): tables, views and sequences, T-SQL procedures, then PostgreSQL functions.
CREATE OR REPLACE FUNCTION public.object_id(object_name text, object_type text DEFAULT NULL) RETURNS integer LANGUAGE plpgsql STABLE AS $$
DECLARE
    n text := lower(replace(replace(object_name, '[', ''), ']', ''));
    s text; o text; r integer;
BEGIN
    IF n LIKE '%.%.%' THEN n := substr(n, position('.' IN n) + 1); END IF;
    IF position('.' IN n) > 0 THEN s := split_part(n, '.', 1); o := split_part(n, '.', 2); ELSE s := ''; o := n; END IF;
    IF s = '' THEN s := 'dbo'; END IF;
    IF o LIKE '#%' THEN
        SELECT c.oid::integer INTO r FROM pg_class c WHERE c.relname = o AND c.relnamespace = pg_my_temp_schema();
        RETURN r;
    END IF;
    IF object_type IS NULL OR upper(object_type) IN ('U', 'V', 'SO') THEN
        SELECT c.oid::integer INTO r FROM pg_class c JOIN pg_namespace ns ON ns.oid = c.relnamespace
        WHERE ns.nspname = s AND c.relname = o AND c.relkind IN ('r', 'v', 'm', 'S', 'p')
          AND (object_type IS NULL OR (upper(object_type) = 'U' AND c.relkind IN ('r', 'p')) OR (upper(object_type) = 'V' AND c.relkind IN ('v', 'm')) OR (upper(object_type) = 'SO' AND c.relkind = 'S'));
    END IF;
    IF r IS NULL AND (object_type IS NULL OR upper(object_type) = 'P') THEN
        SELECT -p.id INTO r FROM tsql.procs p WHERE p.schema_name = s AND p.name = o;
    END IF;
    IF r IS NULL AND (object_type IS NULL OR upper(object_type) IN ('FN', 'IF', 'TF')) THEN
        SELECT p.oid::integer INTO r FROM pg_proc p JOIN pg_namespace ns ON ns.oid = p.pronamespace WHERE ns.nspname = s AND p.proname = o LIMIT 1;
    END IF;
    RETURN r;
END $$;

CREATE OR REPLACE FUNCTION public.object_name(integer) RETURNS text LANGUAGE sql STABLE AS
    'SELECT coalesce((SELECT relname::text FROM pg_class WHERE oid::integer = $1), (SELECT name FROM tsql.procs WHERE -id = $1))';

-- Catalog views.
CREATE OR REPLACE VIEW sys.databases AS
    SELECT d.datname::varchar(128) AS name, d.oid::integer AS database_id,
           (pg_stat_file('base/' || d.oid::text || '/PG_VERSION', true)).modification::timestamp(3) AS create_date,
           'SQL_Latin1_General_CP1_CI_AS'::varchar(128) AS collation_name, 130::smallint AS compatibility_level,
           false AS is_db_chaining_on, false AS is_trustworthy_on, false AS is_read_only,
           0::smallint AS state, 'ONLINE'::varchar(60) AS state_desc, 'SIMPLE'::varchar(60) AS recovery_model_desc,
           'MULTI_USER'::varchar(60) AS user_access_desc
    FROM pg_database d WHERE d.datallowconn AND d.datname NOT IN ('template0', 'template1', 'postgres');
CREATE OR REPLACE VIEW sys.schemas AS
    SELECT n.nspname::varchar(128) AS name, n.oid::integer AS schema_id, n.nspowner::integer AS principal_id
    FROM pg_namespace n WHERE n.nspname NOT LIKE 'pg\_%' AND n.nspname NOT IN ('information_schema', 'tsql');
CREATE OR REPLACE VIEW sys.objects AS
    SELECT c.relname::varchar(128) AS name, c.oid::integer AS object_id, c.relnamespace::integer AS schema_id,
           (CASE c.relkind WHEN 'v' THEN 'V' WHEN 'm' THEN 'V' WHEN 'S' THEN 'SO' ELSE 'U' END)::char(2) AS type,
           (CASE c.relkind WHEN 'v' THEN 'VIEW' WHEN 'm' THEN 'VIEW' WHEN 'S' THEN 'SEQUENCE_OBJECT' ELSE 'USER_TABLE' END)::varchar(60) AS type_desc,
           NULL::timestamp(3) AS create_date, NULL::timestamp(3) AS modify_date, false AS is_ms_shipped
    FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
    WHERE c.relkind IN ('r', 'v', 'm', 'S', 'p') AND n.nspname NOT LIKE 'pg\_%' AND n.nspname NOT IN ('information_schema', 'tsql', 'sys')
      AND NOT EXISTS (SELECT 1 FROM pg_depend d WHERE d.classid = 'pg_class'::regclass AND d.objid = c.oid AND d.deptype IN ('a', 'i'))
    UNION ALL
    SELECT p.name::varchar(128), -p.id, (SELECT oid::integer FROM pg_namespace WHERE nspname = p.schema_name), 'P'::char(2),
           'SQL_STORED_PROCEDURE'::varchar(60), p.create_date::timestamp(3), p.modify_date::timestamp(3), false
    FROM tsql.procs p;
CREATE OR REPLACE VIEW sys.tables AS SELECT * FROM sys.objects WHERE type = 'U';
CREATE OR REPLACE VIEW sys.views AS SELECT * FROM sys.objects WHERE type = 'V';
CREATE OR REPLACE VIEW sys.procedures AS SELECT * FROM sys.objects WHERE type = 'P';
CREATE OR REPLACE VIEW sys.columns AS
    SELECT a.attrelid::integer AS object_id, a.attname::varchar(128) AS name, a.attnum::integer AS column_id,
           NOT a.attnotnull AS is_nullable, a.attidentity <> '' AS is_identity, a.attgenerated <> '' AS is_computed
    FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid
    WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relkind IN ('r', 'v', 'm', 'p');
CREATE OR REPLACE VIEW sys.indexes AS
    SELECT i.indrelid::integer AS object_id, c.relname::varchar(128) AS name,
           (row_number() OVER (PARTITION BY i.indrelid ORDER BY i.indexrelid))::integer AS index_id,
           (CASE WHEN i.indisclustered THEN 1 ELSE 2 END)::smallint AS type,
           (CASE WHEN i.indisclustered THEN 'CLUSTERED' ELSE 'NONCLUSTERED' END)::varchar(60) AS type_desc,
           i.indisunique AS is_unique, i.indisprimary AS is_primary_key,
           EXISTS (SELECT 1 FROM pg_constraint k WHERE k.conindid = i.indexrelid AND k.contype = 'u') AS is_unique_constraint
    FROM pg_index i JOIN pg_class c ON c.oid = i.indexrelid;
-- Foreign keys (a key is disabled while its triggers are off, not trusted while NOT VALID), one row a column each.
CREATE OR REPLACE VIEW sys.foreign_keys AS
    SELECT k.conname::varchar(128) AS name, k.oid::integer AS object_id, NULL::integer AS principal_id, k.connamespace::integer AS schema_id,
           k.conrelid::integer AS parent_object_id, 'F'::char(2) AS type, 'FOREIGN_KEY_CONSTRAINT'::varchar(60) AS type_desc,
           NULL::timestamp(3) AS create_date, NULL::timestamp(3) AS modify_date, false AS is_ms_shipped,
           k.confrelid::integer AS referenced_object_id,
           (SELECT count(*) FROM pg_index i WHERE i.indrelid = k.confrelid AND i.indexrelid <= k.conindid)::integer AS key_index_id,
           EXISTS (SELECT 1 FROM pg_trigger g WHERE g.tgconstraint = k.oid AND g.tgenabled = 'D') AS is_disabled,
           false AS is_not_for_replication, NOT k.convalidated AS is_not_trusted,
           (CASE k.confdeltype WHEN 'c' THEN 1 WHEN 'n' THEN 2 WHEN 'd' THEN 3 ELSE 0 END)::smallint AS delete_referential_action,
           (CASE k.confdeltype WHEN 'c' THEN 'CASCADE' WHEN 'n' THEN 'SET_NULL' WHEN 'd' THEN 'SET_DEFAULT' ELSE 'NO_ACTION' END)::varchar(60) AS delete_referential_action_desc,
           (CASE k.confupdtype WHEN 'c' THEN 1 WHEN 'n' THEN 2 WHEN 'd' THEN 3 ELSE 0 END)::smallint AS update_referential_action,
           (CASE k.confupdtype WHEN 'c' THEN 'CASCADE' WHEN 'n' THEN 'SET_NULL' WHEN 'd' THEN 'SET_DEFAULT' ELSE 'NO_ACTION' END)::varchar(60) AS update_referential_action_desc,
           false AS is_system_named
    FROM pg_constraint k WHERE k.contype = 'f';
CREATE OR REPLACE VIEW sys.foreign_key_columns AS
    SELECT k.oid::integer AS constraint_object_id, u.n::integer AS constraint_column_id, k.conrelid::integer AS parent_object_id,
           u.p::integer AS parent_column_id, k.confrelid::integer AS referenced_object_id, u.r::integer AS referenced_column_id
    FROM pg_constraint k CROSS JOIN LATERAL unnest(k.conkey, k.confkey) WITH ORDINALITY AS u(p, r, n) WHERE k.contype = 'f';
-- ALTER TABLE t [WITH CHECK | WITH NOCHECK] CHECK | NOCHECK CONSTRAINT name | ALL on foreign keys: NOCHECK switches the key's
-- triggers off, CHECK switches them on again, and WITH CHECK makes the key anew, which checks the rows there. Gives the number
-- of keys. PostgreSQL lets only a superuser switch a key's triggers, so the function runs as its owner (start.sh's postgres).
-- A key switched off is marked so (its comment NOCHECK), for RESTORE DATABASE to switch it off again (Backup.cs).
CREATE OR REPLACE FUNCTION tsql.check_constraint(schema_name text, table_name text, key_name text, enable boolean, validate boolean)
    RETURNS integer LANGUAGE plpgsql SECURITY DEFINER SET search_path = pg_catalog AS $$
DECLARE k record; g record; n integer := 0;
BEGIN
    FOR k IN SELECT c.oid, c.conrelid::regclass AS tbl, c.conname, regexp_replace(pg_get_constraintdef(c.oid), ' NOT VALID$', '') AS def
             FROM pg_constraint c WHERE c.contype = 'f' AND c.conrelid = to_regclass(quote_ident(schema_name) || '.' || quote_ident(table_name))
               AND (key_name IS NULL OR lower(c.conname) = lower(key_name)) LOOP
        n := n + 1;
        IF enable AND validate THEN
            EXECUTE format('ALTER TABLE %s DROP CONSTRAINT %I, ADD CONSTRAINT %I %s', k.tbl, k.conname, k.conname, k.def);
        ELSE
            FOR g IN SELECT tgrelid::regclass AS rel, tgname FROM pg_trigger WHERE tgconstraint = k.oid LOOP
                EXECUTE format('ALTER TABLE %s %s TRIGGER %I', g.rel, CASE WHEN enable THEN 'ENABLE' ELSE 'DISABLE' END, g.tgname);
            END LOOP;
            EXECUTE format('COMMENT ON CONSTRAINT %I ON %s IS %L', k.conname, k.tbl, CASE WHEN enable THEN NULL ELSE 'NOCHECK' END);
        END IF;
    END LOOP;
    RETURN n;
END $$;
-- INFORMATION_SCHEMA.COLUMNS with SQL Server's type names (the translator reads the view under that name).
CREATE OR REPLACE VIEW sys.information_schema_columns AS
    SELECT c.table_catalog::varchar(128) AS table_catalog, c.table_schema::varchar(128) AS table_schema, c.table_name::varchar(128) AS table_name,
           c.column_name::varchar(128) AS column_name, c.ordinal_position::integer AS ordinal_position,
           (CASE WHEN c.column_default IS NULL OR c.column_default LIKE 'nextval(%' THEN NULL
                 ELSE '(' || regexp_replace(c.column_default, '::[a-z ]+$', '') || ')' END)::varchar AS column_default,
           c.is_nullable::varchar(3) AS is_nullable,
           (CASE WHEN c.domain_name = 'tinyint' THEN 'tinyint' ELSE CASE c.data_type WHEN 'character varying' THEN 'nvarchar' WHEN 'character' THEN 'nchar' WHEN 'text' THEN 'nvarchar'
                 WHEN 'integer' THEN 'int' WHEN 'numeric' THEN 'decimal' WHEN 'boolean' THEN 'bit' WHEN 'uuid' THEN 'uniqueidentifier'
                 WHEN 'timestamp without time zone' THEN 'datetime' WHEN 'double precision' THEN 'float' WHEN 'bytea' THEN 'varbinary'
                 ELSE c.data_type END END)::varchar(128) AS data_type,
           (CASE WHEN c.data_type IN ('character varying', 'text') AND c.character_maximum_length IS NULL THEN -1
                 ELSE c.character_maximum_length END)::integer AS character_maximum_length,
           c.numeric_precision::integer AS numeric_precision, c.numeric_scale::integer AS numeric_scale
    FROM information_schema.columns c
    WHERE c.table_schema NOT IN ('pg_catalog', 'information_schema', 'tsql', 'sys');

-- Extended properties of the database (level 0 only): sp_addextendedproperty, sp_updateextendedproperty,
-- sp_dropextendedproperty and fn_listextendedproperty.
CREATE TABLE IF NOT EXISTS tsql.extended_properties (name varchar(128) PRIMARY KEY, value text);
CREATE OR REPLACE FUNCTION sys.fn_listextendedproperty(text, text, text, text, text, text, text)
    RETURNS TABLE (objtype varchar(60), objname varchar(128), name varchar(128), value text) LANGUAGE sql STABLE AS
    'SELECT NULL::varchar(60), NULL::varchar(128), p.name, p.value FROM tsql.extended_properties p WHERE $1 IS NULL OR p.name = $1';
INSERT INTO tsql.procs (schema_name, name, params, body) VALUES
    ('sys', 'sp_addextendedproperty', '@name nvarchar(128), @value nvarchar(max) = NULL, @level0type varchar(128) = NULL, @level0name nvarchar(128) = NULL, @level1type varchar(128) = NULL, @level1name nvarchar(128) = NULL, @level2type varchar(128) = NULL, @level2name nvarchar(128) = NULL',
     'INSERT INTO tsql.extended_properties (name, value) VALUES (@name, @value)'),
    ('sys', 'sp_updateextendedproperty', '@name nvarchar(128), @value nvarchar(max) = NULL, @level0type varchar(128) = NULL, @level0name nvarchar(128) = NULL, @level1type varchar(128) = NULL, @level1name nvarchar(128) = NULL, @level2type varchar(128) = NULL, @level2name nvarchar(128) = NULL',
     'UPDATE tsql.extended_properties SET value = @value WHERE name = @name'),
    ('sys', 'sp_dropextendedproperty', '@name nvarchar(128), @level0type varchar(128) = NULL, @level0name nvarchar(128) = NULL, @level1type varchar(128) = NULL, @level1name nvarchar(128) = NULL, @level2type varchar(128) = NULL, @level2name nvarchar(128) = NULL',
     'DELETE FROM tsql.extended_properties WHERE name = @name')
ON CONFLICT (schema_name, name) DO UPDATE SET params = EXCLUDED.params, body = EXCLUDED.body;

-- The database's files: one data file (type 0) and one log (type 1), in the server's default folders
-- (which SERVERPROPERTY gives as none).
CREATE OR REPLACE VIEW sys.database_files AS
    SELECT 1 AS file_id, 0::smallint AS type, 'ROWS'::varchar(60) AS type_desc,
           (current_database() || '_Data')::varchar(128) AS name, (current_database() || '_Data.mdf')::varchar(260) AS physical_name
    UNION ALL
    SELECT 2, 1::smallint, 'LOG'::varchar(60), (current_database() || '_Log')::varchar(128), (current_database() || '_Log.ldf')::varchar(260);

-- Logins (PostgreSQL roles that can log in) and the fixed server role sysadmin, whose members are the superusers.
CREATE OR REPLACE VIEW sys.server_principals AS
    SELECT r.oid::integer AS principal_id, r.rolname::varchar(128) AS name,
           CASE WHEN r.rolname LIKE '%\\%' THEN 'U' ELSE 'S' END::char(1) AS type,
           CASE WHEN r.rolname LIKE '%\\%' THEN 'WINDOWS_LOGIN' ELSE 'SQL_LOGIN' END::varchar(60) AS type_desc,
           int4send(r.oid::integer) AS sid, NOT r.rolcanlogin AS is_disabled, 'master'::varchar(128) AS default_database_name
    FROM pg_roles r WHERE r.rolcanlogin
    UNION ALL
    SELECT 3, 'sysadmin', 'R', 'SERVER_ROLE', int4send(3), false, NULL;
CREATE OR REPLACE VIEW sys.server_role_members AS
    SELECT 3 AS role_principal_id, r.oid::integer AS member_principal_id FROM pg_roles r WHERE r.rolcanlogin AND r.rolsuper;
CREATE OR REPLACE FUNCTION public.original_login() RETURNS text LANGUAGE sql STABLE AS 'SELECT session_user::text';
-- HAS_DBACCESS: 1 when the login may connect to the database; HAS_PERMS_BY_NAME for a database:
-- a superuser or the database's owner holds every permission on it.
CREATE OR REPLACE FUNCTION public.has_dbaccess(text) RETURNS integer LANGUAGE sql STABLE AS $$
    SELECT CASE WHEN NOT EXISTS (SELECT FROM pg_database WHERE datname = $1) THEN 0
                WHEN has_database_privilege($1, 'CONNECT') THEN 1 ELSE 0 END$$;
CREATE OR REPLACE FUNCTION public.has_perms_by_name(text, text, text) RETURNS integer LANGUAGE sql STABLE AS $$
    SELECT CASE WHEN (SELECT rolsuper FROM pg_roles WHERE rolname = current_user)
                  OR EXISTS (SELECT FROM pg_database d WHERE d.datname = $1 AND pg_get_userbyid(d.datdba) = current_user)
                THEN 1 ELSE 0 END$$;
-- The server's one language.
CREATE OR REPLACE VIEW sys.syslanguages AS
    SELECT 0::smallint AS langid, 'us_english'::varchar(128) AS name, 'English'::varchar(128) AS alias;

-- This server has no server-level triggers.
CREATE OR REPLACE VIEW sys.server_triggers AS
    SELECT NULL::varchar(128) AS name, NULL::integer AS object_id WHERE false;

-- Every login reaches the stand-in's schemas; rights on the tables themselves stay with their owners.
GRANT USAGE ON SCHEMA tsql, sys, dbo TO PUBLIC;
GRANT CREATE ON SCHEMA dbo TO PUBLIC;
GRANT SELECT, INSERT, UPDATE, DELETE ON tsql.procs, tsql.extended_properties TO PUBLIC;
GRANT USAGE ON SEQUENCE tsql.procs_id_seq TO PUBLIC;
GRANT SELECT ON ALL TABLES IN SCHEMA sys TO PUBLIC;

-- (db21) Server configuration as sp_configure keeps it: sys.configurations over tsql.configurations, which
-- holds the options the programs read and set, at SQL Server's defaults; RECONFIGURE has nothing to apply.
CREATE TABLE IF NOT EXISTS tsql.configurations (configuration_id integer PRIMARY KEY, name varchar(35) UNIQUE NOT NULL,
    value integer NOT NULL, minimum integer NOT NULL, maximum integer NOT NULL, is_advanced boolean NOT NULL);
INSERT INTO tsql.configurations VALUES
    (1544, 'max server memory (MB)', 2147483647, 128, 2147483647, true),
    (117, 'remote access', 1, 0, 1, false),
    (518, 'show advanced options', 0, 0, 1, false)
ON CONFLICT DO NOTHING;
CREATE OR REPLACE VIEW sys.configurations AS
    SELECT configuration_id, name::varchar(35) AS name, value, minimum, maximum, value AS value_in_use, is_advanced FROM tsql.configurations;
INSERT INTO tsql.procs (schema_name, name, params, body) VALUES
    ('sys', 'sp_configure', '@configname varchar(35) = NULL, @configvalue int = NULL',
     'IF NOT EXISTS (SELECT 1 FROM tsql.configurations WHERE name = @configname) RAISERROR(''The configuration option does not exist, or it may be an advanced option.'', 16, 1) ELSE UPDATE tsql.configurations SET value = @configvalue WHERE name = @configname AND @configvalue IS NOT NULL')
ON CONFLICT (schema_name, name) DO UPDATE SET params = EXCLUDED.params, body = EXCLUDED.body;
GRANT SELECT, UPDATE ON tsql.configurations TO PUBLIC;
-- (h32) The client sessions of this database as sys.dm_exec_sessions shows them: the machine and process the client
-- gave at login are kept in tsql.sessions by the stand-in, beside PostgreSQL's own view of its connections.
CREATE TABLE IF NOT EXISTS tsql.sessions (pid integer PRIMARY KEY, host_name varchar(128), host_process_id integer);
GRANT SELECT, INSERT, UPDATE ON tsql.sessions TO PUBLIC;
CREATE OR REPLACE VIEW sys.dm_exec_sessions AS
    SELECT a.pid AS session_id, a.usename::varchar(128) AS login_name, a.datid::integer AS database_id,
           coalesce(a.application_name, '')::varchar(128) AS program_name, s.host_name, s.host_process_id, a.backend_start::timestamp AS login_time
    FROM pg_stat_activity a LEFT JOIN tsql.sessions s ON s.pid = a.pid WHERE a.backend_type = 'client backend';
GRANT SELECT ON sys.dm_exec_sessions TO PUBLIC;
-- (h32) The fixed server role sysadmin takes a member as SQL Server 2012 and later do it.
INSERT INTO tsql.procs (schema_name, name, params, body) VALUES
    ('sys', 'sp_addsrvrolemember', '@loginame nvarchar(128), @rolename nvarchar(128) = NULL',
     'DECLARE @sql nvarchar(max) = N''ALTER SERVER ROLE '' + QUOTENAME(@rolename) + N'' ADD MEMBER '' + QUOTENAME(@loginame)
EXEC (@sql)')
ON CONFLICT (schema_name, name) DO UPDATE SET params = EXCLUDED.params, body = EXCLUDED.body;
-- The machine's memory, from the kernel's /proc/meminfo (read with the rights of the bootstrap's owner).
CREATE OR REPLACE FUNCTION tsql.physical_memory_kb() RETURNS bigint LANGUAGE sql STABLE SECURITY DEFINER AS
    $$SELECT substring(pg_read_file('/proc/meminfo') FROM 'MemTotal:\s+(\d+) kB')::bigint$$;
CREATE OR REPLACE VIEW sys.dm_os_sys_info AS
    SELECT tsql.physical_memory_kb() AS physical_memory_kb;
-- The older login list: every login of sys.server_principals.
CREATE OR REPLACE VIEW sys.syslogins AS
    SELECT p.sid, p.name, p.default_database_name::varchar(128) AS dbname, p.type = 'U' AS isntname,
           CASE WHEN EXISTS (SELECT 1 FROM sys.server_role_members m WHERE m.member_principal_id = p.principal_id) THEN 1 ELSE 0 END AS sysadmin
    FROM sys.server_principals p WHERE p.type IN ('S', 'U', 'G');
GRANT SELECT ON sys.configurations, sys.dm_os_sys_info, sys.syslogins TO PUBLIC;
-- IS_SRVROLEMEMBER: the one server role here is sysadmin (the superusers); NULL for an unknown role or login.
CREATE OR REPLACE FUNCTION public.is_srvrolemember(text, text DEFAULT NULL) RETURNS integer LANGUAGE sql STABLE AS $$
    SELECT CASE WHEN lower($1) <> 'sysadmin' THEN NULL ELSE (SELECT CASE WHEN r.rolsuper THEN 1 ELSE 0 END FROM pg_roles r
        WHERE r.rolcanlogin AND r.rolname = coalesce($2, session_user::text)) END$$;
